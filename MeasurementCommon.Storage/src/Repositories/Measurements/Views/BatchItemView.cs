namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// Pairs a service order item with one of its measurement batches.
    /// </summary>
    public class BatchItemView
    {
        /// <summary>
        /// Service order item identity.
        /// </summary>
        public int ServiceOrderItemId { get; set; }
        /// <summary>
        /// Measurement batch identity.
        /// </summary>
        public int MeasurementBatchId { get; set; }
    }
}
