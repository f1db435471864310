/*
 * Carries one tolerance row of a specification, with no logic of its own. Apart from the
 * specification id, name, row id and type, its members match those of
 * MeasurementPointToleranceView by name and type.
 */
namespace Sydabex.Core.Lib.Measurements.MeasurementForm
{
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// One tolerance row of a specification (or of a stored point) offered when a specification is applied.
    /// </summary>
    public class ApplySpecificationToleranceView
    {
        public string AccuracyClass { get; set; }
        public int EvaluationOrder { get; set; }
        public decimal? Precision { get; set; }
        public string PrecisionFormula { get; set; }
        /// <summary>
        /// Not nullable, so a row built without it holds 0.
        /// </summary>
        public decimal ResolutionCount { get; set; }
        public int SpecificationId { get; set; }
        public string SpecificationName { get; set; }
        public int SpecificationToleranceId { get; set; }
        public SelectSpecificationType SpecificationType { get; set; }
        public decimal? ToleranceMaximum { get; set; }
        public decimal? ToleranceMaximumRaw { get; set; }
        public string ToleranceMaximumFormula { get; set; }
        public decimal? ToleranceMinimum { get; set; }
        public decimal? ToleranceMinimumRaw { get; set; }
        public string ToleranceMinimumFormula { get; set; }
    }
}
