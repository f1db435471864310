/// System Namespaces

using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Measurements;

public sealed class MeasurementFieldResponse : BaseResponse
{
    public string Name { get; set; }
    
    public CustomFieldType Type { get; set; }
    
    public int Width { get; set; }
    
    /// <summary>
    /// Value, OriginalValue and DefaultValue are all strings whatever Type says, so parsing them
    /// into a typed value is left to the reader.
    /// </summary>
    public string Value { get; set; }
    
    public string OriginalValue { get; set; }
    
    public string DefaultValue { get; set; }
    
    public bool IsRequired { get; set; }
    
    public bool LineBreakAfter { get; set; }
    
    public int DisplayOrder { get; set; }
    
    /// <summary>
    /// MeasurementSetId is a plain int while MeasurementPointId is nullable, so a field can belong
    /// to a set without naming a point.
    /// </summary>
    public int MeasurementSetId { get; set; }
    
    public int? MeasurementPointId { get; set; }
    
    public string FieldId { get; set; }
    
    /// <summary>
    /// ValidValues and Errors are single strings, so any list they hold is encoded in the text, not
    /// in the type.
    /// </summary>
    public string ValidValues { get; set; }
    
    public ServiceMeasurementFieldVisibility Visibility { get; set; }
    
    public string LinkedAttribute { get; set; }
    
    public bool Static { get; set; }
    
    public bool Calculated { get; set; }
    
    public string Errors { get; set; }
    
    public byte[] DataVersion { get; set; }
}
