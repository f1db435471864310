namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// View class for set deletion
    /// </summary>
    public sealed class DeleteMeasurementSetView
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
        /// Measurement set identity for deletion.
        /// </summary>
        public int MeasurementSetId { get; set; }
    }
}
