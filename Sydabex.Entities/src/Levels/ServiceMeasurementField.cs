/*
 * Defines one custom field shown on a service measurement: its type, width, default, required
 * flag, layout and visibility. ServiceOptionField rows reference it by ServiceMeasurementFieldId
 * and store a selected value per service option.
 */
using System;
using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Entities.Levels
{
    public class ServiceMeasurementField : BaseEntity
    {
        public string Name { get; set; }
        public CustomFieldType Type { get; set; }
        public int Width { get; set; }
        public string DefaultValue { get; set; }
        public bool IsRequired { get; set; }
        public bool LineBreakAfter { get; set; }
        public int ServiceMeasurementId { get; set; }
        public int DisplayOrder { get; set; }
        public string FieldId { get; set; }
        /// <summary>
        /// Allowed values are held as one string, with no separator or format enforced here.
        /// </summary>
        public string ValidValues { get; set; }
        public ServiceMeasurementFieldVisibility Visibility { get; set; }
        public string LinkedAttribute { get; set; }

        public virtual ServiceMeasurement ServiceMeasurement { get; set; }

        public virtual ICollection<ServiceOptionField> ServiceOptionFields { get; set; }
    }
}
