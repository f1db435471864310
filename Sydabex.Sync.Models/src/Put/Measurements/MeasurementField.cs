/*
 * Describes one custom field in a measurement set, with its type, width, display order and
 * visibility, and keeps its current, original and default values as strings.
 */
namespace Sydabex.Sync.Models.Put.Measurements;

public sealed class MeasurementField : PutBase
{
    public string Name { get; set; }
    public Core.Lib.Enums.CustomFieldType Type { get; set; }
    public int Width { get; set; }
    public string Value { get; set; }
    public string OriginalValue { get; set; }
    public string DefaultValue { get; set; }
    public string ValidValues { get; set; }
    public bool IsRequired { get; set; }
    public bool LineBreakAfter { get; set; }
    public int DisplayOrder { get; set; }
    public string FieldId { get; set; }
    public int MeasurementSetId { get; set; }
    /// <summary>
    /// Nullable while MeasurementSetId is not, so a field record can carry a set without any point.
    /// </summary>
    public int? MeasurementPointId { get; set; }
    public Core.Lib.Enums.ServiceMeasurementFieldVisibility Visibility { get; set; }
    public string LinkedAttribute { get; set; }
    public bool Static { get; set; }
    public bool Calculated { get; set; }
    public string Errors { get; set; }

}
