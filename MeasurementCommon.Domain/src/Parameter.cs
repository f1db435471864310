/*
 * Defines a measurable quantity for a tool type, with its unit, display format, abbreviation,
 * aliases and key. It also holds conversion settings: a formula kind, a group, a scale factor, a
 * log scale factor and an offset, plus creation and update timestamps.
 */
namespace MeasurementCommon.Domain.Models
{
    using Sydabex.Core.Entities;
    using Sydabex.Core.Lib.Enums;
    using System;

    public class Parameter : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata
    {
        public int ToolTypeId { get; set; }
        public string ParameterName { get; set; }
        public string UnitOfMeasure { get; set; }
        public string DisplayFormat { get; set; }
        public string Abbreviation { get; set; }
        /// <summary>
        /// Nullable id of another parameter; no navigation property is declared for it.
        /// </summary>
        public int? BaseParameterId { get; set; }
        public string Aliases { get; set; }
        public string Key { get; set; }
        public ConversionFormula ConversionFormula { get; set; }
        public string ConversionGroup { get; set; }
        public decimal? ConversionScaleFactor { get; set; }
        public decimal? ConversionLogScaleFactor { get; set; }
        public decimal? ConversionOffset { get; set; }

        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        /// <summary>
        /// Log metadata is just the parameter name, so it is null when the name is unset.
        /// </summary>
        public string GetMetadata() => this.ParameterName;
    }
}
