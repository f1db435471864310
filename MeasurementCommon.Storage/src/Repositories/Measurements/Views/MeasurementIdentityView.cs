namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// Identity chain of a measurement, from the measurement up through point, set and batch to the
    /// service order item. The condition and linked point can be null.
    /// </summary>
    public sealed class MeasurementIdentityView
    {
        /// <summary>
        /// Measurement identity.
        /// </summary>
        public int MeasurementId { get; set; }
        /// <summary>
        /// Measurement condition identity.
        /// </summary>
        public int? MeasurementConditionId { get; set; }
        /// <summary>
        /// Measurement point identity.
        /// </summary>
        public int MeasurementPointId { get; set; }
        /// <summary>
        /// Measurement point identity to which at least one existing measurement point belongs.
        /// </summary>
        public int? LinkedMeasurementPointId { get; set; }
        /// <summary>
        /// Measurement set identity.
        /// </summary>
        public int MeasurementSetId { get; set; }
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
