/*
 * Holds one of a point's tolerances, each with its own accuracy class, precision and limits.
 */
namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// One tolerance (accuracy class) of a multi-tolerance measurement point, in evaluation order.
    /// </summary>
    public class MeasurementPointToleranceModel
    {
        public int MeasurementPointId { get; set; }
        public int MeasurementPointToleranceId { get; set; }
        public decimal? Precision { get; set; }
        public string AccuracyClass { get; set; }
        public int EvaluationOrder { get; set; }
        public decimal ResolutionCount { get; set; }
        /// <summary>
        /// Both bounds and their Raw pairs are nullable, so a tolerance may carry only one bound.
        /// </summary>
        public decimal? ToleranceMaximum { get; set; }
        public decimal? ToleranceMinimum { get; set; }
        public decimal? ToleranceMinimumRaw { get; set; }
        public decimal? ToleranceMaximumRaw { get; set; }
    }
}
