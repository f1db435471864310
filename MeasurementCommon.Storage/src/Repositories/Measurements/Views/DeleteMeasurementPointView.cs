namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// View class for point deletion
    /// </summary>
    public sealed class DeleteMeasurementPointView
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
        /// Measurement point identity for deletion.
        /// </summary>
        public int MeasurementPointId { get; set; }
    }
}
