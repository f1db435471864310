using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// Carries the order item and batch type whose tool is being changed.
    /// </summary>
    public sealed class ChangeToolView
    {
        /// <summary>
        /// Service order item identity for which we are changing the tool.
        /// </summary>
        public int ServiceOrderItemId { get; set; }
        /// <summary>
        /// Measurement batch type.
        /// </summary>
        public MeasurementBatchType BatchType { get; set; }
    }
}
