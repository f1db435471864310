/*
 * Declares setting data access, with only the members inherited from IRepository<Setting>.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Repositories.Interfaces.Companies
{
    public interface ISettingRepository : IRepository<Setting>
    {
    }
}
