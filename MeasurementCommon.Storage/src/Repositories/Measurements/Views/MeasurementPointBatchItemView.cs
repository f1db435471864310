namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// Locates a measurement point within its batch and service order item.
    /// </summary>
    public sealed class MeasurementPointBatchItemView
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
        /// Measurement point identity.
        /// </summary>
        public int MeasurementPointId { get; set; }
    }
}
