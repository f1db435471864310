/*
 * Query view with the nullable ids of an asset and tool service record, service level and
 * category, and an as-left batch, plus a derived calibration-level check.
 */
namespace Sydabex.Data.Views.Measurements
{
    using Sydabex.Database.Interfaces;

    public sealed class ToolServiceUpdateView : IQueryView
    {
        public int? AssetServiceRecordId { get; set; }

        public int? AssetId { get; set; }

        public int? ToolId { get; set; }

        public int? ServiceLevelId { get; set; }

        public int? ServiceCategoryId { get; set; }

        public string ServiceCategoryName { get; set; }

        public int? ToolServiceRecordId { get; set; }

        public int? AsLeftBatchId { get; set; }

        /// <summary>
        /// True when ServiceCategoryId equals 1 or ServiceCategoryName is exactly "Verification
        /// &amp; Calibration". A null id compares false, and the string test is ordinal and
        /// case-sensitive, so id 2 with "verification &amp; calibration" gives false.
        /// </summary>
        public bool IsCalibrationLevel => this.ServiceCategoryId == 1 ||
                                          this.ServiceCategoryName == "Verification & Calibration";
    }
}
