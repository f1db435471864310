namespace Sydabex.Core.Lib.Measurements.MeasurementForm
{
    /// <summary>
    /// One of the tolerances of a multi-tolerance measurement point, as edited on the
    /// specification form. An id of zero marks a tolerance not stored yet.
    /// </summary>
    public class MeasurementPointToleranceView
    {
        public int MeasurementPointToleranceId { get; set; }
        public int MeasurementPointId { get; set; }
        public string AccuracyClass { get; set; }
        public int EvaluationOrder { get; set; }
        public decimal? ToleranceMinimum { get; set; }
        public decimal? ToleranceMaximum { get; set; }
        public decimal? ToleranceMinimumRaw { get; set; }
        public decimal? ToleranceMaximumRaw { get; set; }
        public string ToleranceMinimumFormula { get; set; }
        public string ToleranceMaximumFormula { get; set; }
        public decimal? Precision { get; set; }
        public string PrecisionFormula { get; set; }
        public decimal ResolutionCount { get; set; }
    }
}
