using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// Batch id together with its type, for example as found or as left.
    /// </summary>
    public sealed class MeasurementBatchView
    {
        /// <summary>
        /// Measurement batch identity.
        /// </summary>
        public int MeasurementBatchId { get; set; }
        /// <summary>
        /// Measurement batch type.
        /// </summary>
        public MeasurementBatchType BatchType { get; set; }
    }
}
