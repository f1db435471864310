namespace Sydabex.Mobile.Mvvm.DataModels.OrderItems
{
    /// <summary>
    /// Where the current order item stands among the order's items: the count and the previous and
    /// next items with their As Found / As Left batches.
    /// </summary>
    public class OrderItemNavigationDataModel
    {
        public int ItemsCount { get; set; }

        public int? CurrentItemNumber { get; set; }

        public int? PreviousOrderItemId { get; set; }

        public int? NextOrderItemId { get; set; }

        public int? PreviousItemAsFoundMeasurementBatchId { get; set; }

        public int? NextItemAsFoundMeasurementBatchId { get; set; }

        public int? PreviousItemAsLeftMeasurementBatchId { get; set; }

        public int? NextItemAsLeftMeasurementBatchId { get; set; }
    }
}
