namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// View class for reading of the measurement batch.
    /// </summary>
    public class BatchItemReadingsView
    {
        /// <summary>
        /// Service order item identity.
        /// </summary>
        public int ServiceOrderItemId { get; set; }
        /// <summary>
        /// Measurement batch identity.
        /// </summary>
        public int MeasurementBatchId { get; set; }
        /// <summary>
        /// Number of readings.
        /// </summary>
        public int Readings { get; set; }
    }
}
