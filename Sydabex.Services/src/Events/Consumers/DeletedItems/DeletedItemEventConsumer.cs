/*
 * Attaches a MediatR notification handler to the DeletedItemEvent imported from the shared
 * communications namespace, which is a different type from the Commons event of the same name.
 */
using MediatR;
using Sydabex.Core.Shared.Communications.Events;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Services.Events.Consumers.DeletedItems
{
    internal sealed class DeletedItemEventConsumer : INotificationHandler<DeletedItemEvent>
    {
        public DeletedItemEventConsumer()
        {

        }

        public async Task Handle(DeletedItemEvent notification, CancellationToken cancellationToken)
        {
        }
    }
}
