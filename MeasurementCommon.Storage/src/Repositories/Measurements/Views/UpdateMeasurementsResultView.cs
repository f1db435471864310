namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// View class for allow pass/fail settings
    /// </summary>
    public sealed class UpdateMeasurementsResultView
    {
        /// <summary>
        /// Measurement batch identity.
        /// </summary>
        public int MeasurementBatchId { get; set; }
        /// <summary>
        /// Service order item identity.
        /// </summary>
        public int ServiceOrderItemId { get; set; }
        /// <summary>
        /// True if the manual pass fail result could be changed.
        /// </summary>
        public bool AllowManualPassFail { get; set; }
    }
}
