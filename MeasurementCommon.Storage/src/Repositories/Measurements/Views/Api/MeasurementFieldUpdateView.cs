/*
 * Carries one custom field of a measurement set; Value stays a string whatever the
 * CustomFieldType.
 */
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views.Api
{
    public sealed class MeasurementFieldUpdateView
    {
        public int FieldId { get; set; }
        public string Name { get; set; }
        public CustomFieldType Type { get; set; }
        public string Value { get; set; }
    }
}
