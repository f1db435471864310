/*
 * Internal notification naming an order whose prices and taxes OrderItemEventHandler recalculates.
 */
using MediatR;

namespace ServiceOrderCommon.Service.Communications.Events
{
    internal sealed class PriceChangedEvent : INotification
    {
        public PriceChangedEvent(int orderId)
        {
            OrderId = orderId;
        }

        public int OrderId { get; }
    }
}
