/*
 * Holds everything a measurement form needs for one measurement point: specification and parameter
 * names, tolerance, precision, range and nominal settings, the selected tool and its ranges,
 * not-taken data and hysteresis links. Several quantities appear as a raw number, a formula string
 * and an evaluated number, with an error string next to them. Tool* fields repeat the tolerance
 * type, mode, unit and range settings for the selected tool, separately from the point's own.
 */
namespace Sydabex.Data.Views.Measurements
{
    using Sydabex.Core.Lib.Enums;

    public class MeasurementPointFormView
    {
        public int MeasurementPointId { get; set; }

        /// <summary>
        /// Key of the owning set; MeasurementSetFormView carries the same MeasurementSetId.
        /// </summary>
        public int MeasurementSetId { get; set; }

        public string SpecificationName { get; set; }

        public string ParameterName { get; set; }

        public string UnitOfMeasure { get; set; }

        public string DisplayFormat { get; set; }

        public int ParameterId { get; set; }

        public decimal? Resolution { get; set; }

        /// <summary>
        /// The raw value and the formula sit beside the evaluated ToleranceMinimum further down.
        /// This class does not compute one from the other, so whoever fills it must keep them
        /// consistent.
        /// </summary>
        public decimal? ToleranceMinimumRaw { get; set; }

        public string ToleranceMinimumFormula { get; set; }

        public decimal? ToleranceMaximumRaw { get; set; }

        public string ToleranceMaximumFormula { get; set; }

        public string ToleranceErrors { get; set; }

        public int? ToleranceDecimalPlaces { get; set; }

        public decimal? ToleranceMinimum { get; set; }

        public decimal? ToleranceMaximum { get; set; }

        public decimal? Precision { get; set; }

        /// <summary>
        /// ResolutionCount is a non-nullable decimal, so an unset count reads as 0 rather than
        /// null, unlike Resolution and Precision.
        /// </summary>
        public decimal ResolutionCount { get; set; }

        public string PrecisionFormula { get; set; }

        public decimal? ToolToleranceMinimum { get; set; }

        public decimal? ToolToleranceMaximum { get; set; }

        public decimal? ToolPrecision { get; set; }

        public string ToolPrecisionFormula { get; set; }

        public decimal? Nominal { get; set; }

        public decimal? NominalRaw { get; set; }

        public string NominalErrors { get; set; }

        public int DisplayOrder { get; set; }

        public decimal? ConversionMultiplier { get; set; }

        /// <summary>
        /// Each range end comes as a decimal, a string and a formula, all set independently, so the
        /// decimal can be null while the string holds text.
        /// </summary>
        public decimal? RangeMin { get; set; }

        public string RangeMinString { get; set; }

        public string RangeMinFormula { get; set; }

        public decimal? RangeMax { get; set; }

        public string RangeMaxString { get; set; }

        public string RangeMaxFormula { get; set; }

        public ToleranceType ToleranceType { get; set; }

        public ToleranceMode ToleranceMode { get; set; }

        public ToleranceUnit ToleranceUnit { get; set; }

        public PrecisionType PrecisionType { get; set; }

        public SpecificationMode SpecificationMode { get; set; }

        public int Readings { get; set; }

        public MultipleChannelLogic ChannelsType { get; set; }

        public int ChannelCount { get; set; }

        public decimal? ExpectedValue { get; set; }

        public decimal? OriginalExpectedValue { get; set; }

        public int? ExpectedValueDecimalPlaces { get; set; }

        public decimal? ToolResolution { get; set; }

        public decimal? ToolRangeMin { get; set; }

        public decimal? ToolRangeMax { get; set; }

        public decimal? ToolUncertainty { get; set; }

        public ToleranceType ToolToleranceType { get; set; }

        public ToleranceMode ToolToleranceMode { get; set; }

        public ToleranceUnit ToolToleranceUnit { get; set; }

        /// <summary>
        /// Two flags record whether a primary and a secondary tool range was chosen. They are
        /// separate from the IsToolRangesAvailable pair below, and none of these flags is derived
        /// from another here.
        /// </summary>
        public bool ToolRangeSelected { get; set; }

        public bool ToolSecondaryRangeSelected { get; set; }

        public ToolApplicationMode? ToolApplicationMode { get; set; }

        public int? MeasurementToolId { get; set; }

        public int? MeasurementAdditionalToolId { get; set; }

        public bool IsToolRangesAvailable { get; set; }

        public bool IsSecondaryToolRangesAvailable { get; set; }

        public int? ToolRangeId { get; set; }

        public bool UseErrorCorrection { get; set; }

        public TransformationType TransformationType { get; set; }

        public bool IsMultiTolerance { get; set; }

        public int? UncertaintyBudgetId { get; set; }

        public string MuParameters { get; set; }

        public decimal? BaseValue { get; set; }

        public decimal? TestValue { get; set; }

        public bool IsForeign { get; set; }

        /// <summary>
        /// Null when no not-taken result is set; these three fields also make up
        /// MeasurementNotTakenView.
        /// </summary>
        public MeasurementNotTakenResult? MeasurementNotTakenResult { get; set; }

        public bool HideFromCertificate { get; set; }

        public string MeasurementNotTakenReason { get; set; }

        public bool? IsAccredited { get; set; }

        public decimal? ToleranceRangeMinimum { get; set; }

        public decimal? ToleranceRangeMaximum { get; set; }

        public string ToleranceFormulaError { get; set; }

        /// <summary>
        /// LinkedMeasurementPointId is nullable and set independently of HysteresisPoint.
        /// HysteresisPoint is a non-nullable enum, so it always holds a value, its default member
        /// when unset.
        /// </summary>
        public int? LinkedMeasurementPointId { get; set; }

        public HysteresisPoint HysteresisPoint { get; set; }
    }
}
