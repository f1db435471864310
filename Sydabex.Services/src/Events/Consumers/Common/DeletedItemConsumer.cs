/*
 * Handles DeletedItemEvent by passing its descriptor list to the deleted-item service for storage.
 * When the list holds nothing, it skips the service call entirely.
 */
using Sydabex.Core.Events;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Services.Events.Commons;
using Sydabex.Services.Services.Commons.Interfaces;
using System.Threading.Tasks;

namespace Sydabex.Services.Events.Consumers.Common
{
    public class DeletedItemConsumer : IAsyncConsumer<DeletedItemEvent>
    {
        private readonly IDeletedItemService _deletedItemService;

        public DeletedItemConsumer(IDeletedItemService deletedItemService)
        {
            _deletedItemService = deletedItemService;
        }

        public async Task HandleEventAsync(DeletedItemEvent eventMessage)
        {
            // Returns early when IsAny reports no descriptors, so an event with an empty list
            // makes no service call and nothing is written.
            if (!eventMessage.DeletedItemDescriptors.IsAny())
            {
                return;
            }
            await _deletedItemService.AddDeletedItemsAsync(eventMessage.DeletedItemDescriptors);
        }
    }
}
