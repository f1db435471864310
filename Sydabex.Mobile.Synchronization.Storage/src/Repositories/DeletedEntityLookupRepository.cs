/*
 * Reads deletion records for one named entity type from the synchronization context. It returns
 * either just the deleted ids, or the full records for a given set of ids. Both queries filter on
 * the entity name first and run asynchronously through Entity Framework Core.
 */
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Context;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Base;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Interfaces;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;

namespace Sydabex.Mobile.Synchronization.Storage.Repositories;

internal class DeletedEntityLookupRepository : SynchronizationRepository<DeletedEntityLookup>, IDeletedEntityLookupRepository
{
    public DeletedEntityLookupRepository(SynchronizationContext context)
        : base(context) { }

    public async Task<int[]> GetDeletedEntityIdsAsync(string entityName)
    {
        return await Source.Where(item => item.EntityName == entityName).Select(item => item.EntityId).ToArrayAsync();
    }

    public async Task<List<DeletedEntityLookup>> GetDeletedEntityLookupsAsync(string entityName,
        IEnumerable<int> entityIds)
    {
        // Records are kept only when they match both the name and one of entityIds, so an empty
        // entityIds yields an empty list.
        return await Source.Where(item => item.EntityName == entityName).Where(item => entityIds.Contains(item.EntityId))
            .ToListAsync();
    }
}
