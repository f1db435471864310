/*
 * Entity of selection criteria tied to a ToolId. It holds an AutoSelect mode, boolean filters,
 * optional service group, service level, parameter and range limits, an optional client or vendor,
 * and asset text fields to match on.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Assets
{
    public class ToolPreference : BaseEntity
    {
        public int ToolId { get; set; }
        public ToolPreferenceAutoSelect AutoSelect { get; set; }
        public bool EmployeeToolOnly { get; set; }
        public bool InPreviousOrder { get; set; }
        public bool IsCalibrationCurrent { get; set; }
        /// <summary>
        /// Nullable ids mean the criterion is unset rather than pointing at a row with id zero.
        /// </summary>
        public int? ServiceGroupId { get; set; }
        public int? ServiceLevelId { get; set; }
        /// <summary>
        /// Either limit may be null independently, so a range can be open at one end.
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

        /// <summary>
        /// Reference matching ClientVendorId; it is expected to be empty when that id is null.
        /// </summary>
        public virtual ClientVendor ClientVendor { get; set; }
    }
}
