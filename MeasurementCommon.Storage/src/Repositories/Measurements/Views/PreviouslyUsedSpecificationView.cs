using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// View class for information about so called recent specifications.
    /// </summary>
    public sealed class PreviouslyUsedSpecificationView
    {
        /// <summary>
        /// Measurement batch identity.
        /// </summary>
        public int MeasurementBatchId { get; set; }
        /// <summary>
        /// Equipment standard title.
        /// </summary>
        public string StandardTitle { get; set; }
        /// <summary>
        /// Equipment standard subtitle.
        /// </summary>
        public string StandardSubtitle { get; set; }
        /// <summary>
        /// Measurement batch type.
        /// </summary>
        public MeasurementBatchType BatchType { get; set; }
        /// <summary>
        /// Equipment standard group.
        /// </summary>
        public string StandardGroup { get; set; }
        /// <summary>
        /// Specification count.
        /// </summary>
        public int SpecificationCount { get; set; }
        /// <summary>
        /// Previous specification source.
        /// </summary>
        public string Source { get; set; }
        /// <summary>
        /// Standard identity.
        /// </summary>
        public int? StandardId { get; set; }
        /// <summary>
        /// Service Level identity.
        /// </summary>
        public int? ServiceLevelId { get; set; }
        /// <summary>
        /// Service Group identity.
        /// </summary>
        public int? ServiceGroupId { get; set; }
        /// <summary>
        /// Service order identity.
        /// </summary>
        public int ServiceOrderId { get; set; }
        /// <summary>
        /// Order number shown alongside the service order id.
        /// </summary>
        public string CustomOrderNumber { get; set; }
    }
}
