/*
 * MediatR notification listing the affected service order item IDs. It can be built from a single
 * ID or from an array.
 */
using MediatR;

namespace MeasurementCommon.Service.Communications.Events.ServiceOrders
{
    public sealed class OrderItemRelatedResultsChangedEvent : INotification
    {
        public OrderItemRelatedResultsChangedEvent(int serviceOrderItemId)
        {
            // The single ID is wrapped in a one-element array, so handlers read both forms through
            // ServiceOrderItemIds.
            ServiceOrderItemIds = new[] { serviceOrderItemId };
        }

        public OrderItemRelatedResultsChangedEvent(int[] serviceOrderItemIds)
        {
            ServiceOrderItemIds = serviceOrderItemIds;
        }

        public int[] ServiceOrderItemIds { get; set; }
    }
}
