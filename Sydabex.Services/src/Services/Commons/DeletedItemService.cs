/*
 * Records deleted entities by copying each descriptor's entity name and id into a
 * DeletedEntityLookup row, and saves all of them in one CompleteAsync.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Entities.Commons;
using Sydabex.Services.Descriptors.Common;
using Sydabex.Services.Services.Commons.Interfaces;

namespace Sydabex.Services.Services.Commons
{
    /// <summary>
    /// Stores deletions as lookup rows, so the sync can send them to the server.
    /// </summary>
    internal sealed class DeletedItemService : IDeletedItemService
    {
        private readonly IUnitOfWork _uow;

        public DeletedItemService(IUnitOfWork uow)
        {
            _uow = uow;
        }

        public async Task AddDeletedItemsAsync(List<DeletedItemDescriptor> deletedItemDescriptors)
        {
            // Each descriptor becomes one row, duplicates included; an empty list adds nothing but
            // still calls CompleteAsync.
            _uow.DeletedEntityLookupRepository.AddRange(deletedItemDescriptors.Select(item => new DeletedEntityLookup
            {
                EntityName = item.EntityName,
                EntityId = item.EntityId
            }));

            await _uow.CompleteAsync();
        }
    }
}
