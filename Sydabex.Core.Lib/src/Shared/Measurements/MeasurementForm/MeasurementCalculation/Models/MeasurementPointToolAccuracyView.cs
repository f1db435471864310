/*
 * Carries the tolerance limits, resolution, uncertainty and tolerance type, mode and unit of one
 * point's selected tool range. It is a data holder with no logic.
 */
namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models
{
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// Accuracy fields of the tool range selected on a measurement point.
    /// </summary>
    public class MeasurementPointToolAccuracyView
    {
        public decimal? ToolToleranceMin { get; set; }
        public decimal? ToolToleranceMax { get; set; }
        public decimal? ToolResolution { get; set; }
        public ToleranceType ToolToleranceType { get; set; }
        public ToleranceMode ToolToleranceMode { get; set; }
        public ToleranceUnit ToolToleranceUnit { get; set; }
        /// <summary>
        /// Non-nullable, unlike ToolResolution, so it reads 0 when never set.
        /// </summary>
        public decimal ToolResolutionCount { get; set; }
        public decimal? ToolUncertainty { get; set; }
    }
}
