/*
 * Exposes DeletedEntityLookup records through the generic Repository base over the
 * DatabaseContext. This class adds no queries of its own.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Commons;
using Sydabex.Entities.Commons;

namespace Sydabex.Data.Repositories.Commons
{
	internal class DeletedEntityLookupRepository : Repository<DeletedEntityLookup>, IDeletedEntityLookupRepository
    {
        public DeletedEntityLookupRepository(DatabaseContext context) : base(context)
        {
        }
    }
}
