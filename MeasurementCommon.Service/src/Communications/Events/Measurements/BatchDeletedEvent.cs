/*
 * MediatR notification describing a removed measurement batch by its service order item ID, order
 * ID and batch type.
 */
using MediatR;
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Service.Communications.Events.Measurements
{
    public sealed class BatchDeletedEvent : INotification
    {
        public int ServiceOrderItemId { get; }

        public int OrderId { get; }

        public string Notes { get; }

        public MeasurementBatchType BatchType { get; }

        /// <summary>
        /// Notes defaults to null when omitted, so handlers must allow for a missing note.
        /// </summary>
        public BatchDeletedEvent(int serviceOrderItemId, int orderId, MeasurementBatchType batchType, string notes = null)
        {
            OrderId = orderId;
            Notes = notes;
            ServiceOrderItemId = serviceOrderItemId;
            BatchType = batchType;
        }
    }
}
