/*
 * Defines one measuring range of a tool for a parameter. It holds optional min and max bounds with
 * an end-inclusion flag and a range mode, uncertainty, resolution, a reference value and a
 * transformation type. Its tolerance settings mirror those on Specification. Flags mark whether
 * the range is selectable and whether tool error correction is used, and the range owns its
 * measurement points.
 */
namespace MeasurementCommon.Domain.Models.Tools
{
    using global::MeasurementCommon.Domain.Models.Measurements;
    using Sydabex.Core.Entities;
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Core.Lib.ValueObjects;
    using System;
    using System.Collections.Generic;

    public class ToolRange : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata
    {
        public int ToolId { get; set; }
        public string RangeTitle { get; set; }
        public string RangeSubtitle { get; set; }
        public int ParameterId { get; set; }
        public decimal? Uncertainty { get; set; }
        public decimal? Resolution { get; set; }
        public bool IsSelectable { get; set; }
        public Tolerance Tolerance { get; set; } // Value object for tolerance information
        public string PrecisionFormula { get; set; }
        public string ToleranceMaxFormula { get; set; }
        public string ToleranceMinFormula { get; set; }
        public SpecificationMode SpecificationMode { get; set; }
        public ToleranceMode ToleranceMode { get; set; }
        public ToleranceUnit ToleranceUnit { get; set; }
        public ToolRangeMode RangeMode { get; set; }
        public decimal? RangeMin { get; set; }
        public decimal? RangeMax { get; set; }
        /// <summary>
        /// Only the upper end has an inclusion flag here, while Specification also flags its start.
        /// </summary>
        public bool IsRangeEndInclusive { get; set; }
        public decimal? ReferenceValue { get; set; }
        public ToleranceType ToleranceType { get; set; }
        public PrecisionType PrecisionType { get; set; }
        public TransformationType TransformationType { get; set; }
        public bool UseToolErrorCorrection { get; set; }

        public virtual Tool Tool { get; set; }
        public virtual Parameter Parameter { get; set; }
        public virtual ICollection<MeasurementPoint> MeasurementPoints { get; set; }

        public DateTime UpdatedOnUtc { get; set; }

        public DateTime CreatedOnUtc { get; set; }

        /// <summary>
        /// Title, tool id and parameter id joined by pipes: "Low" on tool 3 for parameter 8 gives
        /// "Low|3|8".
        /// </summary>
        public string GetMetadata() => string.Format("{0}|{1}|{2}", this.RangeTitle, this.ToolId, this.ParameterId);
    }
}
