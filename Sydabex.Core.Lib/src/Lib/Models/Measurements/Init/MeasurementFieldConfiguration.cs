/*
 * Describes one field of a service measurement form (type, visibility, width, order, valid values,
 * linked attribute) and works out the value the field starts with from its service option
 * configurations, falling back to DefaultValue.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Measurements.Init
{
    public class MeasurementFieldConfiguration
    {
        public int ServiceMeasurementId { get; set; }
        public bool IsRequired { get; set; }
        public string DefaultValue { get; set; }
        public bool LineBreakAfter { get; set; }
        public CustomFieldType Type { get; set; }
        public string ValidValues { get; set; }
        public ServiceMeasurementFieldVisibility Visibility { get; set; }
        public int Width { get; set; }
        public string Name { get; set; }
        public string FieldId { get; set; }
        public int DisplayOrder { get; set; }
        public bool Static { get; set; }
        public bool Calculated { get; set; }
        /// <summary>
        /// May be null; GetValue then goes straight to DefaultValue.
        /// </summary>
        public IEnumerable<ServiceOptionFieldConfiguration> ServiceOptionFieldConfigurations { get; set; }
        public string LinkedAttribute { get; set; }

        /// <summary>
        /// The value a new field starts with: the value selected for the service option when one
        /// is set, otherwise the field's default value.
        /// </summary>
        public string GetValue()
        {
            // The null-conditional yields null for a null collection. Blank and whitespace
            // selections are skipped, and the first non-blank one in enumeration order wins, e.g.
            // [null, " ", "A"] gives "A".
            var selectedValue = ServiceOptionFieldConfigurations?
                .Select(item => item.SelectedValue)
                .FirstOrDefault(item => !string.IsNullOrWhiteSpace(item));
            // When no option supplies a value, DefaultValue is returned as is, and it may itself
            // be null.
            return selectedValue ?? DefaultValue;
        }
    }
}
