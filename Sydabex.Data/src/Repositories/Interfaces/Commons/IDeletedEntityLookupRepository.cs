/*
 * Declares deleted entity lookup data access, with only the members inherited from
 * IRepository<DeletedEntityLookup>.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Commons;

namespace Sydabex.Data.Repositories.Interfaces.Commons
{
    public interface IDeletedEntityLookupRepository : IRepository<DeletedEntityLookup>
    {
    }
}
