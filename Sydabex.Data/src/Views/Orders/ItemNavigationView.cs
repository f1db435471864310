/*
 * Gives the navigation context for one order item: the number of items, the current item's
 * position, and the ids of neighboring order items and measurement batches for stepping backward
 * and forward.
 */
using System.Diagnostics.CodeAnalysis;

namespace Sydabex.Data.Views.Orders
{
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public class ItemNavigationView
    {
        public int ItemsCount { get; set; }

        /// <summary>
        /// This and every id below are nullable, so any direction may be empty and callers must
        /// handle null before navigating.
        /// </summary>
        public int? CurrentItemNumber { get; set; }

        public int? PreviousOrderItemId { get; set; }

        public int? NextOrderItemId { get; set; }

        public int? PreviousFulfilledOrderItemId { get; set; }

        public int? NextFulfilledOrderItemId { get; set; }

        public int? NextItemAsFoundMeasurementBatchId { get; set; }

        public int? PreviousItemAsFoundMeasurementBatchId { get; set; }

        public int? PreviousItemAsLeftMeasurementBatchId { get; set; }

        public int? NextItemAsLeftMeasurementBatchId { get; set; }

        public int? PreviousOrderAsFoundMeasurementBatchId { get; set; }

        public int? NextOrderAsFoundMeasurementBatchId { get; set; }

        public int? NextOrderAsLeftMeasurementBatchId { get; set; }

        public int? PreviousOrderAsLeftMeasurementBatchId { get; set; }
    }
}
