/*
 * Stores one attribute value for a tool range, with ids and navigation properties for the range
 * and the attribute; it mirrors ToolAttribute at range level.
 */
namespace MeasurementCommon.Domain.Models.Tools
{
    using global::MeasurementCommon.Domain.Models.Attributes;

    public class ToolRangeAttribute : BaseMeasurementCommonEntity<int>
    {
        public int ToolRangeId { get; set; }
        public int AttributeId { get; set; }

        public virtual Attribute Attribute { get; set; }
        public virtual ToolRange ToolRange { get; set; }

        public string Value { get; set; }
    }
}
