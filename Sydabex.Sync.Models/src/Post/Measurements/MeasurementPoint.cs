/*
 * Carries one measurement point for posting as a flat set of properties for range bounds,
 * tolerances, expected and nominal values, and the tool's range and tolerance. No property holds
 * logic or validation. Non-nullable enum, number and bool properties read their zero values when
 * unset, while nullable ones stay null. The point refers to a measurement set through
 * MeasurementSetId.
 */
using System;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Entities;

namespace Sydabex.Sync.Models.Post.Measurements;

public sealed class MeasurementPoint : PostBase, IVersionable, IUpdatedOnUtc
{
    /// <summary>
    /// Nullable, so a point may carry no linked point id.
    /// </summary>
    public int? LinkedMeasurementPointId { get; set; }
    public HysteresisPoint HysteresisPoint { get; set; }
    public MeasurementNotTakenResult? MeasurementNotTakenResult { get; set; }
    public bool HideFromCertificate { get; set; }
    public string? MeasurementNotTakenReason { get; set; }
    public bool IsForeign { get; set; }
    public int MeasurementSetId { get; set; }
    public int? UncertaintyBudgetId { get; set; }
    public string? MuParameters { get; set; }
    /// <summary>
    /// Each range bound is held three ways, as a decimal, a string and a formula, and no code here
    /// keeps them in step; the tolerance bounds further down follow a similar value, raw value and
    /// formula layout.
    /// </summary>
    public decimal? RangeMin { get; set; }
    public string? RangeMinString { get; set; }
    public string? RangeMinFormula { get; set; }
    public decimal? ToleranceRangeMinimum { get; set; }
    public decimal? RangeMax { get; set; }
    public string? RangeMaxString { get; set; }
    public string? RangeMaxFormula { get; set; }
    public decimal? ToleranceRangeMaximum { get; set; }
    public ToleranceType ToleranceType { get; set; }
    public PrecisionType PrecisionType { get; set; }
    public int? AssetRangeId { get; set; }
    public SpecificationMode SpecificationMode { get; set; }
    public ToleranceMode ToleranceMode { get; set; }
    public ToleranceUnit ToleranceUnit { get; set; }
    public int Readings { get; set; }
    public MultipleChannelLogic ChannelsType { get; set; }
    public int ChannelCount { get; set; }
    public string? SpecificationName { get; set; }
    public string? ParameterName { get; set; }
    public string? UnitOfMeasure { get; set; }
    public string? DisplayFormat { get; set; }
    public int ParameterId { get; set; }
    public decimal? Precision { get; set; }
    public string? ToleranceErrors { get; set; }
    public int? ToleranceDecimalPlaces { get; set; }
    public decimal? ToleranceMinimumRaw { get; set; }
    public decimal? ToleranceMinimum { get; set; }
    public string? ToleranceMinimumFormula { get; set; }
    public string? ToleranceFormulaError { get; set; }
    public decimal? ToleranceMaximumRaw { get; set; }
    public decimal? ToleranceMaximum { get; set; }
    public string? ToleranceMaximumFormula { get; set; }
    public string? PrecisionFormula { get; set; }
    public decimal? Resolution { get; set; }
    /// <summary>
    /// A decimal count, while ToolResolutionCount below is an int, so code moving values between
    /// them has to allow for that.
    /// </summary>
    public decimal ResolutionCount { get; set; }
    /// <summary>
    /// Marked with ObsoleteAttribute, so any use of ToolRangeId is flagged at build time;
    /// MeasurementPointToolRange carries its own non-nullable ToolRangeId.
    /// </summary>
    [Obsolete]
    public int? ToolRangeId { get; set; }
    public ToolApplicationMode? ToolApplicationMode { get; set; }
    public int? MeasurementToolId { get; set; }
    public int? MeasurementAdditionalToolId { get; set; }
    public bool UseErrorCorrection { get; set; }
    public TransformationType TransformationType { get; set; }
    public decimal? ExpectedValue { get; set; }
    public decimal? OriginalExpectedValue { get; set; }
    public string? ExpectedValueRaw { get; set; }
    public int? ExpectedValueDecimalPlaces { get; set; }
    public decimal? TestValue { get; set; }
    public decimal? BaseValue { get; set; }
    public decimal? Nominal { get; set; }
    public decimal? NominalRaw { get; set; }
    public string? NominalErrors { get; set; }
    public string? NominalString { get; set; }
    public int? DecimalPlaces { get; set; }
    public decimal? ToolResolution { get; set; }
    public int ToolResolutionCount { get; set; }
    public decimal? ToolRangeMin { get; set; }
    public decimal? ToolRangeMax { get; set; }
    public decimal? ToolToleranceMin { get; set; }
    public decimal? ToolToleranceMax { get; set; }
    public decimal? ToolUncertainty { get; set; }
    public decimal? ToolPrecision { get; set; }
    public string? ToolPrecisionFormula { get; set; }
    public ToleranceType ToolToleranceType { get; set; }
    public ToleranceMode ToolToleranceMode { get; set; }
    public ToleranceUnit ToolToleranceUnit { get; set; }
    /// <summary>
    /// Two pairs of flags for the tool's ranges and secondary ranges, one saying a range was chosen
    /// and one saying ranges exist; the model does not require a chosen range to be available.
    /// </summary>
    public bool ToolRangeSelected { get; set; }
    public bool ToolSecondaryRangeSelected { get; set; }
    public bool IsToolRangesAvailable { get; set; }
    public bool IsSecondaryToolRangesAvailable { get; set; }
    public int DisplayOrder { get; set; }
    public decimal? ConversionMultiplier { get; set; }
    public bool IsMultiTolerance { get; set; }
    /// <summary>
    /// These satisfy IVersionable and IUpdatedOnUtc; DataVersion has no initializer, so it is null
    /// until set.
    /// </summary>
    public byte[] DataVersion { get; set; }
    public DateTime UpdatedOnUtc { get; set; }
    /// <summary>
    /// Nullable, unlike MeasurementSet.IsAccredited, so a point can hold true, false or no
    /// accreditation value at all.
    /// </summary>
    public bool? IsAccredited { get; set; }
}
