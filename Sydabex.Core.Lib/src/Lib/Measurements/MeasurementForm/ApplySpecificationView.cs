/*
 * Carries a specification, or a stored measurement point, as offered for applying to a measurement
 * set, with no logic of its own. Most of its range, tolerance and precision members match
 * MeasurementPointView by name, each value beside its text or formula. The separate tolerance rows
 * of a multi-tolerance specification sit in ApplySpecificationToleranceViews.
 */
namespace Sydabex.Core.Lib.Measurements.MeasurementForm
{
    using System.Collections.Generic;
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// A specification (or a stored measurement point) as offered when a specification is applied to a measurement set: range, tolerance and precision with their formulas.
    /// </summary>
    public class ApplySpecificationView
    {
        public SelectSpecificationType SpecificationType { get; set; }
        public int SpecificationId { get; set; }
        public string FunctionName { get; set; }
        public string ParameterName { get; set; }
        public string UnitOfMeasure { get; set; }
        public string SpecificationName { get; set; }
        public decimal? Nominal { get; set; }
        public string NominalString { get; set; }
        public decimal? RangeMin { get; set; }
        public string RangeMinString { get; set; }
        /// <summary>
        /// On MeasurementPointView the member of this name stands in for a missing RangeMin when it
        /// parses as a plain number.
        /// </summary>
        public string RangeMinFormula { get; set; }
        public decimal? RangeMax { get; set; }
        public string RangeMaxString { get; set; }
        public string RangeMaxFormula { get; set; }
        public bool IsRangeEndInclusive { get; set; }
        public decimal? ToleranceMinimum { get; set; }
        public string ToleranceMinimumFormula { get; set; }
        public decimal? ToleranceMaximum { get; set; }
        public string ToleranceMaximumFormula { get; set; }
        public decimal? Resolution { get; set; }
        public string ResolutionFormula { get; set; }
        /// <summary>
        /// Not nullable, unlike Resolution, so a missing count reads as 0.
        /// </summary>
        public decimal ResolutionCount { get; set; }
        public decimal? Precision { get; set; }
        public string PrecisionFormula { get; set; }
        public PrecisionType PrecisionType { get; set; }
        public ToleranceType ToleranceType { get; set; }
        public ToleranceMode ToleranceMode { get; set; }
        public ToleranceUnit ToleranceUnit { get; set; }
        public SpecificationMode SpecificationMode { get; set; }
        public int DisplayOrder { get; set; }
        public int ToolTypeId { get; set; }
        public decimal? ConversionMultiplier { get; set; }
        public int ParameterId { get; set; }
        public string DisplayFormat { get; set; }
        public bool AsPercentOfRange { get; set; }
        /// <summary>
        /// A flag only: nothing here keeps it in step with whether the list below holds rows.
        /// </summary>
        public bool IsMultiTolerance { get; set; }
        /// <summary>
        /// The class does not create the list, so it stays null until a caller sets it.
        /// </summary>
        public List<ApplySpecificationToleranceView> ApplySpecificationToleranceViews { get; set; }
    }
}
