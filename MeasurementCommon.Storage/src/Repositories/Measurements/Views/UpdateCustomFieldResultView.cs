namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// View class for allow field result settings (allow user to change custom field result).
    /// </summary>
    public sealed class UpdateCustomFieldResultView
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
        /// True if the custom field pass fail result could be changed.
        /// </summary>
        public bool AllowCustomFieldPassFail { get; set; }
    }
}
