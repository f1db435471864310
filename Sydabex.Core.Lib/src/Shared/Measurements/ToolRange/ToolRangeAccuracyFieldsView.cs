/*
 * Holds one tool range's accuracy data, its range bounds and its flags, keyed by range, tool and
 * parameter ids. It is a data holder with no logic.
 */
namespace Sydabex.Core.Shared.Measurements.ToolRange
{
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// A tool range with its accuracy fields (tolerance, precision, resolution, uncertainty), as used to pick the range that applies to a point.
    /// </summary>
    public class ToolRangeAccuracyFieldsView
    {
        public int ToolRangeId { get; set; }
        public int ToolId { get; set; }
        public ToolApplicationMode ToolApplicationMode { get; set; }
        public decimal? ToolResolution { get; set; }
        public decimal ToolResolutionCount { get; set; }
        public decimal? ToolToleranceMax { get; set; }
        /// <summary>
        /// The max tolerance, the min tolerance and the precision each have a numeric value and a
        /// formula text side by side. Nothing here evaluates the formula or keeps the two in step.
        /// </summary>
        public string ToolToleranceMaxFormula { get; set; }
        public decimal? ToolToleranceMin { get; set; }
        public string ToolToleranceMinFormula { get; set; }
        public decimal? ToolPrecision { get; set; }
        public string ToolPrecisionFormula { get; set; }
        public ToleranceType ToolToleranceType { get; set; }
        public ToleranceMode ToolToleranceMode { get; set; }
        public ToleranceUnit ToolToleranceUnit { get; set; }
        public TransformationType TransformationType { get; set; }
        public decimal? ToolUncertainty { get; set; }
        public decimal? ReferenceValue { get; set; }
        public ToolRangeMode ToolRangeMode { get; set; }
        /// <summary>
        /// Both bounds are nullable, so a range may lack either end, and code comparing a value
        /// with them must handle that.
        /// </summary>
        public decimal? ToolRangeMin { get; set; }
        public decimal? ToolRangeMax { get; set; }
        public bool IsRangeEndInclusive { get; set; }
        public bool IsSelectable { get; set; }
        public bool UseErrorCorrection { get; set; }
        public int ParameterId { get; set; }
    }
}
