using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// View class for batch deletion
    /// </summary>
    public sealed class DeleteBatchView
    {
        /// <summary>
        /// Service order item identity
        /// </summary>
        public int ServiceOrderItemId { get; set; }
        /// <summary>
        /// Service order identity
        /// </summary>
        public int ServiceOrderId { get; set; }
        /// <summary>
        /// Measurement batch type to be deleted.
        /// </summary>
        public MeasurementBatchType BatchType { get; set; }
    }
}
