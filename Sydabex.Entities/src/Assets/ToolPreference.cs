/*
 * Preference record for a tool: an auto-select mode, boolean filters, and optional ids, range
 * bounds and asset text fields, all stored without logic of their own.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Entities.Companies;

namespace Sydabex.Entities.Assets
{
    public class ToolPreference : BaseEntity
    {
        public int ToolId { get; set; }
        public ToolPreferenceAutoSelect AutoSelect { get; set; }
        public bool EmployeeToolOnly { get; set; }
        public bool InPreviousOrder { get; set; }
        public bool IsCalibrationCurrent { get; set; }
        public int? ServiceGroupId { get; set; }
        public int? ServiceLevelId { get; set; }
        /// <summary>
        /// Both bounds are nullable decimals, so either may be absent, and no order between them is
        /// enforced here.
        /// </summary>
        public decimal? RangeMin { get; set; }
        public decimal? RangeMax { get; set; }
        public int? ParameterId { get; set; }
        public int? ClientVendorId { get; set; }
        public string AssetTag { get; set; }
        public string AssetSerialNumber { get; set; }
        public string AssetAttributeName { get; set; }
        public string AssetAttributeValue { get; set; }
        public string AssetVendorTag { get; set; }

        public virtual ClientVendor ClientVendor { get; set; }
    }
}
