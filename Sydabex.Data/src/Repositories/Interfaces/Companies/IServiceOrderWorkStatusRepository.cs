/*
 * Declares work status data access, with one parameterless query for work status views that takes
 * no company or order filter.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Companies;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Repositories.Interfaces.Companies
{
    public interface IServiceOrderWorkStatusRepository : IRepository<ServiceOrderWorkStatus>
    {
        Task<List<WorkStatusView>> GetWorkStatusViewsAsync();
    }
}
