using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// View class for change the specification of the measurement.
    /// </summary>
    public sealed class ChangeSpecificationView
    {
        /// <summary>
        /// Service order item identity for which we are changing the specification.
        /// </summary>
        public int ServiceOrderItemId { get; set; }
        /// <summary>
        /// Specification identity. Nullable is necessary for updating custom specification.
        /// </summary>
        public int? StandardId { get; set; }
        /// <summary>
        /// Standard title.
        /// </summary>
        public string StandardTitle { get; set; }
        /// <summary>
        /// Standard subtitle.
        /// </summary>
        public string StandardSubtitle { get; set; }
        /// <summary>
        /// Standard group.
        /// </summary>
        public string StandardGroup { get; set; }
        /// <summary>
        /// Measurement batch type which was inserted within specification.
        /// </summary>
        public MeasurementBatchType BatchType { get; set; }
    }
}
