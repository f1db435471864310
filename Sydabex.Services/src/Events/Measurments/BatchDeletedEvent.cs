/*
 * Event data for a deleted measurement batch: the service order item, its order, the batch type
 * and free-text notes. All are set through the constructor, and only ServiceOrderItemId has a
 * public setter.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Services.Events.Measurments
{
    internal sealed class BatchDeletedEvent
    {
        public BatchDeletedEvent(int serviceOrderItemId, int orderId, MeasurementBatchType batchType, string notes)
        {
            OrderId = orderId;
            Notes = notes;
            ServiceOrderItemId = serviceOrderItemId;
            BatchType = batchType;
        }

        public int ServiceOrderItemId { get; set; }

        public int OrderId { get; private set; }

        public string Notes { get; private set; }

        public MeasurementBatchType BatchType { get; private set; }

    }
}
