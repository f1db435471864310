/*
 * Describes one custom input field of a MeasurementSet: its type, width, line break, default and
 * valid values, visibility and the value entered. DisplayOrder sets where it appears.
 */
using System;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Measurements
{
    public class MeasurementField : BaseEntity, IDataVersion, ILocallyAdded
    {
        public string Name { get; set; }
        public CustomFieldType Type { get; set; }
        public int Width { get; set; }
        public string Value { get; set; }
        public string DefaultValue { get; set; }
        /// <summary>
        /// ValidValues is one string, so any list of allowed values is packed into it.
        /// </summary>
        public string ValidValues { get; set; }
        public bool IsRequired { get; set; }
        public bool LineBreakAfter { get; set; }
        public string FieldId { get; set; }
        public int DisplayOrder { get; set; }
        public ServiceMeasurementFieldVisibility Visibility { get; set; }
        public bool IsLocallyAdded { get; set; }
        /// <summary>
        /// OriginalValue is kept separately from Value, and nothing in this class copies one to the
        /// other.
        /// </summary>
        public string OriginalValue { get; set; }
        public string LinkedAttribute { get; set; }
        /// <summary>
        /// MeasurementSetId is required, but the helper MeasurementPointId below is nullable, so a
        /// field can belong to a set without belonging to a point.
        /// </summary>
        public int MeasurementSetId { get; set; }
        public byte[] DataVersion { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        public virtual MeasurementSet MeasurementSet { get; set; }

        public bool Static { get; set; }
        public bool Calculated { get; set; }
        public string Errors { get; set; }

        #region Helpers
        public virtual MeasurementPoint MeasurementPoint { get; set; }
        public int? MeasurementPointId { get; set; }
        #endregion
    }
}
