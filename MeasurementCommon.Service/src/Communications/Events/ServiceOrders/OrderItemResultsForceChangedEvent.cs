/*
 * MediatR notification holding one service order item ID. A public setter lets the ID be
 * reassigned after construction.
 */
using MediatR;

namespace MeasurementCommon.Service.Communications.Events.ServiceOrders
{
    public sealed class OrderItemResultsForceChangedEvent : INotification
    {
        public OrderItemResultsForceChangedEvent(int serviceOrderItemId)
        {
            ServiceOrderItemId = serviceOrderItemId;
        }

        public int ServiceOrderItemId { get; set; }
    }
}
