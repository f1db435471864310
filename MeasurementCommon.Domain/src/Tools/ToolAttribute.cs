/*
 * Stores one attribute value for a tool, keyed by tool and attribute ids, with navigation
 * properties to both.
 */
namespace MeasurementCommon.Domain.Models.Tools
{
    using global::MeasurementCommon.Domain.Models.Attributes;

    public class ToolAttribute : BaseMeasurementCommonEntity<int>
    {
        public int ToolId { get; set; }
        public int AttributeId { get; set; }
        public string Value { get; set; }

        public virtual Tool Tool { get; set; }
        public virtual Attribute Attribute { get; set; }
    }
}
