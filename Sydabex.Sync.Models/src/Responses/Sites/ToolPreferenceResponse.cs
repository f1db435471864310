/*
 * Holds the settings for choosing a tool: an auto-select enum, several bool filters, optional
 * service group, level, parameter and client vendor ids, an optional value range, and asset tag,
 * serial, attribute and vendor-tag strings. It holds no matching logic.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Sites
{
    public sealed class ToolPreferenceResponse : BaseResponse
    {
        public int                  ToolId { get; set; }

        public ToolPreferenceAutoSelect AutoSelect { get; set; }

        public bool                 EmployeeToolOnly { get; set; }

        public int?                 ServiceGroupId { get; set; }

        public int?                 ServiceLevelId { get; set; }

        public bool                 InPreviousOrder { get; set; }

        public bool                 IsCalibrationCurrent { get; set; }

        /// <summary>
        /// Nullable bounds; either may be absent, and nothing here orders them.
        /// </summary>
        public decimal?             RangeMin { get; set; }

        public decimal?             RangeMax { get; set; }

        public int?                 ParameterId { get; set; }

        public int?                 ClientVendorId { get; set; }

        public string               AssetTag { get; set; }

        public string               AssetSerialNumber { get; set; }

        public string               AssetAttributeName { get; set; }

        public string               AssetAttributeValue { get; set; }

        public string               AssetVendorTag { get; set; }
    }
}
