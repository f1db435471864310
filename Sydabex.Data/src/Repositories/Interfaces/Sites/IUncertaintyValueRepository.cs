/*
 * Declares uncertainty value data access, with only the members inherited from
 * IRepository<UncertaintyValue>.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Sites;

namespace Sydabex.Data.Repositories.Interfaces.Sites
{
    public interface IUncertaintyValueRepository : IRepository<UncertaintyValue>
    {
    }
}
