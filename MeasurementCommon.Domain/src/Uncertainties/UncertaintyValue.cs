/*
 * One row of uncertainty data for a component: a value with optional gain and offset over an
 * optional measured range. It adds an optional influence range with its type, type name and units,
 * and a separate units parameter.
 */
namespace MeasurementCommon.Domain.Models.Uncertainties
{
    using Sydabex.Core.Entities;
    using Sydabex.Core.Lib.Enums;
    using System;

    public class UncertaintyValue : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata
    {
        /// <summary>
        /// Nullable, so a value row can exist with no component.
        /// </summary>
        public int? UncertaintyComponentId { get; set; }
        public virtual UncertaintyComponent UncertaintyComponent { get; set; }
        public double? RangeMin { get; set; }
        public double? RangeMax { get; set; }
        public double? Gain { get; set; }
        public double? Offset { get; set; }
        public double? Value { get; set; }
        public string ParameterName { get; set; }
        public UncertaintyValueRange ValueRange { get; set; }

        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public InfluenceType? InfluenceType { get; set; }
        public int? InfluenceUnitsId { get; set; }
        public virtual Parameter InfluenceUnits { get; set; }
        public double? InfluenceMin { get; set; }
        public double? InfluenceMax { get; set; }
        public string InfluenceTypeName { get; set; }
        public int? UnitsId { get; set; }
        public virtual Parameter Units { get; set; }

        /// <summary>
        /// Assigns ParameterName as given, with no checks.
        /// </summary>
        public void SetParameterName(string parameterName)
        {
            this.ParameterName = parameterName;
        }

        /// <summary>
        /// Only the component id; string.Format renders a null id as an empty string.
        /// </summary>
        public string GetMetadata() => string.Format("{0}", this.UncertaintyComponentId);
    }
}
