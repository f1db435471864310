/*
 * Creates measurement forms for the order items named in a MediatR notification that their service
 * level was updated. This is the same call the order submission handler makes for submitted items.
 */
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MediatR;
using ServiceOrderCommon.Service.Communications.Events.OrderItem;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Services.Events.Consumers.OrderItem
{
    public sealed class OrderItemServiceLevelUpdatedConsumer 
        : INotificationHandler<OrderItemServiceLevelUpdatedEvent>
    {
        private readonly IMeasurementInitService _measurementInitService;

        public OrderItemServiceLevelUpdatedConsumer(IMeasurementInitService measurementInitService)
        {
            _measurementInitService = measurementInitService;
        }

        /// <summary>
        /// The notification's whole id list goes to the service in one call.
        /// </summary>
        public async Task Handle(OrderItemServiceLevelUpdatedEvent notification, CancellationToken cancellationToken)
        {
            await _measurementInitService.CreateMeasurementFormsAsync(notification.ServiceOrderItemIds);
        }
    }
}
