namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// Switches the use of expected values for one batch of an order item.
    /// </summary>
    public sealed class UpdateExpectedValueView 
    {
        /// <summary>
        /// True if the expected value is used.
        /// </summary>
        public bool UseExpectedValue { get; set; }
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
