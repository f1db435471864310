/*
 * Extends the generic ServiceLevel repository with one lookup that projects a single service
 * level, chosen by id, into a ServiceLevelInfoView.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.ServiceLevels;
using Sydabex.Entities.Levels;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Levels;

public interface IServiceLevelRepository : IRepository<ServiceLevel>
{
    Task<ServiceLevelInfoView> GetServiceLevelInfoViewAsync(int serviceLevelId);
}
