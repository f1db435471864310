/*
 * Reacts to two order-level events: a MediatR notification that an order was submitted, and a tax
 * recalculation event. For the submitted order, the measurement service creates forms for the
 * listed service order items. For the tax event, the orders service refreshes the order's payment
 * status. Each handler makes one awaited service call and keeps no state between calls.
 */
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MediatR;
using Sydabex.Core.Events;
using Sydabex.Services.Events.Orders;
using Sydabex.Services.Services.Orders.Interfaces;
using System;
using System.Threading;
using System.Threading.Tasks;
using Notify = ServiceOrderCommon.Service.Communications.Events.Order;


namespace Sydabex.Services.Events.Consumers.Order
{
    public sealed class OrderSubmittedConsumer : INotificationHandler<Notify.OrderSubmittedEvent>
    {
        private readonly IMeasurementInitService _measurementInitService;

        public OrderSubmittedConsumer(IMeasurementInitService measurementInitService)
        {
            _measurementInitService = measurementInitService;
        }

        public async Task Handle(Notify.OrderSubmittedEvent notification, CancellationToken cancellationToken)
        {
            await _measurementInitService.CreateMeasurementFormsAsync(notification.ServiceOrderItemIds);
        }
    }

    internal sealed class OrderTaxEventConsumer : IAsyncConsumer<TaxRecalculatedEvent>
    {
        private readonly IOrdersService _serviceOrder;

        public OrderTaxEventConsumer(IOrdersService serviceOrder)
        {
            _serviceOrder = serviceOrder;
        }

        /// <summary>
        /// Only the order id is read from the event, and the payment status is refreshed for that
        /// order alone.
        /// </summary>
        public async Task HandleEventAsync(TaxRecalculatedEvent eventMessage)
        {
            await _serviceOrder.UpdatePaymentStatusAsync(eventMessage.OrderId);
        }
    }
}
