/*
 * MediatR notification handler that passes three measurement events to IServiceOrderItemService: a
 * forced results update for one item, a results update for a set of items, and starting work on a
 * serviced item.
 */
using MeasurementCommon.Service.Communications.Events;
using MeasurementCommon.Service.Communications.Events.ServiceOrders;
using MediatR;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Services.Handlers
{
    internal sealed class OrderItemsEventHandler :
        INotificationHandler<OrderItemRelatedResultsChangedEvent>,
        INotificationHandler<OrderItemResultsForceChangedEvent>,
        INotificationHandler<ServicedEvent>
    {
        /// <summary>
        /// Supplied through the constructor; each of the three handlers delegates to it.
        /// </summary>
        private readonly IServiceOrderItemService _serviceOrderItemService;

        public OrderItemsEventHandler(IServiceOrderItemService serviceOrderItemService)
        {
            _serviceOrderItemService = serviceOrderItemService;
        }

        public async Task Handle(OrderItemResultsForceChangedEvent notification, CancellationToken cancellationToken)
        {
            // Passes on only the single item id; the cancellation token is not forwarded to the
            // service.
            await _serviceOrderItemService.UpdateServiceOrderItemResultsForceAsync(notification.ServiceOrderItemId);
        }

        public async Task Handle(OrderItemRelatedResultsChangedEvent notification, CancellationToken cancellationToken)
        {
            // Takes an array of ids, whereas the forced variant above takes a single item.
            await _serviceOrderItemService.UpdateServiceOrderItemResultsAsync(notification.ServiceOrderItemIds);
        }

        public async Task Handle(ServicedEvent notification, CancellationToken cancellationToken)
        {
            await _serviceOrderItemService.StartWorkAsync(notification.ServiceOrderItemId);
        }
    }
}
