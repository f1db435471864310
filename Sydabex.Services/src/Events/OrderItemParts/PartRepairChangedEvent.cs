/*
 * Event data for a part repair change: an array of nullable order item ids plus the order id.
 */
namespace Sydabex.Services.Events.OrderItemParts
{
    internal sealed class PartRepairChangedEvent
    {
        public PartRepairChangedEvent(int?[] orderItemIds, int serviceOrderId)
        {
            OrderItemIds = orderItemIds;
            ServiceOrderId = serviceOrderId;
        }

        /// <summary>
        /// A single id, possibly null, becomes a one-element array; a null here sends the consumer
        /// to order-level recalculation.
        /// </summary>
        public PartRepairChangedEvent(int? orderItemId, int serviceOrderId)
        {
            OrderItemIds = new int?[] { orderItemId };
            ServiceOrderId = serviceOrderId;
        }

        /// <summary>
        /// An empty array means no items are named, so the consumer recalculates the order as a
        /// whole.
        /// </summary>
        public PartRepairChangedEvent(int serviceOrderId)
        {
            OrderItemIds = new int?[0];
            ServiceOrderId = serviceOrderId;
        }

        public int?[] OrderItemIds { get; }
        public int ServiceOrderId { get; }
    }
}
