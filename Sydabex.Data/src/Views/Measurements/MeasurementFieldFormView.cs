/*
 * Holds the layout and validation settings of one field on a measurement form; DisplayOrder places
 * it among other fields and MeasurementSetId ties it to a measurement set.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Data.Views.Measurements
{
    public class MeasurementFieldFormView
    {
        public string Name { get; set; }

        public CustomFieldType Type { get; set; }

        public int Width { get; set; }

        public string DefaultValue { get; set; }

        public string ValidValues { get; set; }

        public bool IsRequired { get; set; }

        public bool LineBreakAfter { get; set; }

        public string FieldId { get; set; }

        public int DisplayOrder { get; set; }

        public string LinkedAttribute { get; set; }

        /// <summary>
        /// A new instance is VisibleToVendorAndSponsor until this property is assigned another
        /// value.
        /// </summary>
        public ServiceMeasurementFieldVisibility Visibility { get; set; } = ServiceMeasurementFieldVisibility.VisibleToVendorAndSponsor;

        public int MeasurementSetId { get; set; }
    }
}
