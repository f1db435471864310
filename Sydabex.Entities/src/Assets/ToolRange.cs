/*
 * One measuring range of a tool for a parameter, holding bounds, uncertainty, resolution,
 * tolerance data, drift, uniformity and stability figures, formula strings and mode settings. It
 * links to error corrections, measurement points and attributes. The class has no behavior, so how
 * the formulas and modes are applied is up to callers.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.ValueObjects;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Measurements;
using System.Collections.Generic;

namespace Sydabex.Entities.Assets
{
    public class ToolRange : BaseEntity
    {
        public int ToolId { get; set; }
        public string RangeTitle { get; set; }
        public string RangeSubtitle { get; set; }
        public int ParameterId { get; set; }
        public decimal? Uncertainty { get; set; }
        public decimal? Resolution { get; set; }
        public Tolerance Tolerance { get; set; }
        /// <summary>
        /// Stored flag only; this class does not compare any value against RangeMin and RangeMax.
        /// </summary>
        public bool IsRangeEndInclusive { get; set; }
        public bool IsSelectable { get; set; }
        /// <summary>
        /// ToolErrorCorrections holds the correction points; nothing in this class ties this flag
        /// to that collection.
        /// </summary>
        public bool UseToolErrorCorrection { get; set; }
        public decimal? RangeMin { get; set; }
        public decimal? RangeMax { get; set; }
        public decimal? ReferenceValue { get; set; }
        public ToleranceType ToleranceType { get; set; }
        public PrecisionType PrecisionType { get; set; }
        public TransformationType TransformationType { get; set; }
        public decimal? Drift { get; set; }
        public decimal? Uniformity { get; set; }
        public decimal? Stability { get; set; }
        public string ToleranceMinFormula { get; set; }
        public string PrecisionFormula { get; set; }
        public ToolRangeMode RangeMode { get; set; }
        public string ToleranceMaxFormula { get; set; }

        public SpecificationMode SpecificationMode { get; set; }
        public ToleranceMode ToleranceMode { get; set; }
        public ToleranceUnit ToleranceUnit { get; set; }

        public virtual Tool Tool { get; set; }
        public virtual Parameter Parameter { get; set; }
        public virtual ICollection<ToolErrorCorrection> ToolErrorCorrections { get; set; }
        public virtual ICollection<MeasurementPoint> MeasurementPoints { get; set; }
        public virtual ICollection<ToolRangeAttribute> ToolRangeAttributes { get; set; }
    }
}
