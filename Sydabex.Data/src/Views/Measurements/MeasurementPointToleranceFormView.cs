/*
 * Holds one tolerance entry for a measurement point: an accuracy class, an evaluation order,
 * evaluated limits and precision, and raw limits. MeasurementPointId ties the entry to a point,
 * and ResolutionCount reads 0 when unset.
 */
namespace Sydabex.Data.Views.Measurements
{
    public class MeasurementPointToleranceFormView
    {
        public string AccuracyClass { get; set; }

        public int EvaluationOrder { get; set; }

        public decimal? ToleranceMinimum { get; set; }

        public decimal? ToleranceMaximum { get; set; }

        public decimal? Precision { get; set; }

        public decimal ResolutionCount { get; set; }

        public decimal? MinimumRaw { get; set; }

        public decimal? MaximumRaw { get; set; }

        public int MeasurementPointId { get; set; }
    }
}
