/*
 * Holds one custom field edited on the measurement form: its id, name, field type and value as
 * text.
 */
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Service.Descriptors.MeasurementForm;

public class UpdateMeasurementFieldDescriptor
{
    public int FieldId { get; set; }

    public string Name { get; set; }

    public CustomFieldType Type { get; set; }

    public string Value { get; set; }
}
