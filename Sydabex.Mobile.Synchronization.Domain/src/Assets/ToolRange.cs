/*
 * Entity for one measuring range of a Tool, linked by ToolId and a ParameterId. It holds optional
 * uncertainty, resolution, precision, drift, uniformity and stability values, and range limits
 * with a reference value and tolerance limits. Text formulas and several enum modes go with them.
 * The entity stores these values only and does no calculation itself.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Assets
{
    public class ToolRange : BaseEntity
    {
        
        public int ToolId { get; set; }
        public string RangeTitle { get; set; }
        public string RangeSubtitle { get; set; }
        public int ParameterId { get; set; }
        public decimal? Uncertainty { get; set; }
        public decimal? Resolution { get; set; }
        /// <summary>
        /// IsSelectable and UseToolErrorCorrection are plain flags; ToolErrorCorrection rows point
        /// back here by ToolRangeId.
        /// </summary>
        public bool IsSelectable { get; set; }
        /// <summary>
        /// Not nullable, unlike Resolution, so it defaults to zero when unset.
        /// </summary>
        public decimal ResolutionCount { get; set; }
        public bool UseToolErrorCorrection { get; set; }

        public decimal? Precision { get; set; }

        /// <summary>
        /// Nullable limits; IsRangeEndInclusive is stored next to them, but nothing here enforces
        /// the range.
        /// </summary>
        public decimal? RangeMin { get; set; }

        public decimal? RangeMax { get; set; }

        public decimal? ReferenceValue { get; set; }

        /// <summary>
        /// Tolerance limits may be null. The formula strings below are kept as raw text and are not
        /// parsed here.
        /// </summary>
        public decimal? ToleranceMin { get; set; }

        public decimal? ToleranceMax { get; set; }

        public ToleranceType ToleranceType { get; set; }

        public PrecisionType PrecisionType { get; set; }

        public TransformationType TransformationType { get; set; }

        public decimal? Drift { get; set; }

        public decimal? Uniformity { get; set; }

        public decimal? Stability { get; set; }

        public bool IsRangeEndInclusive { get; set; }

        public string ToleranceMinFormula { get; set; }

        public string PrecisionFormula { get; set; }

        public ToolRangeMode RangeMode { get; set; }

        public string ToleranceMaxFormula { get; set; }

        public SpecificationMode SpecificationMode { get; set; }

        public ToleranceMode ToleranceMode { get; set; }

        public ToleranceUnit ToleranceUnit { get; set; }

        public virtual Tool Tool { get; set; }

    }
}
