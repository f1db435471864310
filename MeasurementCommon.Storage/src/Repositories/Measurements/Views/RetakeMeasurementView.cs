using MeasurementCommon.Domain.Models.Measurements;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// View class for taking the measurements 
    /// </summary>
    public sealed class RetakeMeasurementView
    {
        /// <summary>
        /// Measurement batch identity
        /// </summary>
        public int MeasurementBatchId { get; set; }
        /// <summary>
        /// Service order item identity
        /// </summary>
        public int ServiceOrderItemId { get; set; }
        /// <summary>
        /// Measurement point for taking measurements
        /// </summary>
        public MeasurementPoint MeasurementPoint { get; set; }
    }
}
