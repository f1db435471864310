/*
 * Describes one input field captured before a measurement, with its type, its current, default and
 * original values, layout hints and validation state. Each field belongs to a measurement set and
 * optionally to a point. GetMetadata builds a log key from the name and both owners, and Update
 * rewrites only the name, type and value.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;
using System;

namespace MeasurementCommon.Domain.Models.Measurements
{
    /// <summary>
    /// Represents a custom User Input or other types of Data captured before a Measurement is taken.
    /// </summary>
    public class MeasurementField : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata, IRowVersion
    {
        #region Properties
        public string Name { get; set; }
        public CustomFieldType Type { get; set; }
        public int Width { get; set; }
        public string Value { get; set; }
        public string DefaultValue { get; set; }
        public string OriginalValue { get; set; }
        public string ValidValues { get; set; }
        public bool IsRequired { get; set; }
        public bool LineBreakAfter { get; set; }
        public string FieldId { get; set; }
        public int DisplayOrder { get; set; }
        public string LinkedAttribute { get; set; }
        public bool Static { get; set; }
        public bool Calculated { get; set; }
        public string Errors { get; set; }
        /// <summary>
        /// Defaults to Both unless a caller sets another visibility.
        /// </summary>
        public ServiceMeasurementFieldVisibility Visibility { get; set; } = ServiceMeasurementFieldVisibility.Both;
        #endregion

        #region Navigation Properties
        public virtual MeasurementSet MeasurementSet { get; set; }
        public int MeasurementSetId { get; set; }
        public virtual MeasurementPoint MeasurementPoint { get; set; }
        /// <summary>
        /// Nullable, so a field may belong to a set without a specific point.
        /// </summary>
        public int? MeasurementPointId { get; set; }
        #endregion

        #region etc
        public DateTime UpdatedOnUtc { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public string GetMetadata()
        {
            // For name "Operator", set 5 and no point this yields "Operator|5|", since a null int?
            // interpolates as empty.
            return $"{this.Name}|{this.MeasurementSetId}|{this.MeasurementPointId}";
        }

        public byte[] DataVersion { get; set; }
        #endregion
        public void Update(string name, CustomFieldType type, string value)
        {
            // DefaultValue, OriginalValue and the validation settings are not touched, so after
            // this call Value can differ from OriginalValue.
            this.Name = name;
            this.Type = type;
            this.Value = value;

        }
    }
}
