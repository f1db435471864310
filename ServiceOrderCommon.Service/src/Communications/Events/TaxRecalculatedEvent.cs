/*
 * Internal notification naming an order; OrderEventHandler responds by refreshing that order's
 * payment status.
 */
using MediatR;

namespace ServiceOrderCommon.Service.Communications.Events
{
    internal sealed class TaxRecalculatedEvent : INotification
    {
        public TaxRecalculatedEvent(int orderId)
        {
            OrderId = orderId;
        }

        public int OrderId { get; }
    }
}
