/*
 * Describes one field in a service measurement layout: name, type, width, default and valid
 * values, display order and linked attribute. It also carries flags for required, line break,
 * static and calculated.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Sync.Models.Responses.Levels
{
    public sealed class ServiceMeasurementFieldResponse : BaseResponse
    {
        public string Name { get; set; }
        public CustomFieldType Type { get; set; }
        public int Width { get; set; }
        public string DefaultValue { get; set; }
        public bool IsRequired { get; set; }
        public bool LineBreakAfter { get; set; }
        public int DisplayOrder { get; set; }
        public int ServiceMeasurementId { get; set; }
        public string FieldId { get; set; }
        public string ValidValues { get; set; }
        public string LinkedAttribute { get; set; }
        /// <summary>
        /// Unlike the other enum here, this starts at All when the object is built with new, not at
        /// the enum's zero value.
        /// </summary>
        public ServiceMeasurementFieldVisibility Visibility { get; set; } = ServiceMeasurementFieldVisibility.All;
        public bool Static { get; set; }
        public bool Calculated { get; set; }
    }
}
