using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// A custom field of a measurement set (or of one of its points), with its definition and value.
    /// </summary>
    public class MeasurementFieldModel
    {
        public int MeasurementFieldId { get; set; }
        public int MeasurementSetId { get; set; }
        public int? MeasurementPointId { get; set; }
        public bool IsRequired { get; set; }
        public string Value { get; set; }
        public string OriginalValue { get; set; }
        public bool IsValueChanged { get; set; }
        public string LinkedAttribute { get; set; }
        public string DefaultValue { get; set; }
        public bool LineBreakAfter { get; set; }
        public CustomFieldType Type { get; set; }
        public int Width { get; set; }
        public string Name { get; set; }
        public ServiceMeasurementFieldVisibility Visibility { get; set; }
        public string ValidValues { get; set; }
        public string FieldId { get; set; }
        public int DisplayOrder { get; set; }
    }
}
