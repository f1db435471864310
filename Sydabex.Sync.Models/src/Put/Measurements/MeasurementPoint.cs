/*
 * Describes one point of a measurement set: its range and tolerance limits, nominal and expected
 * values, precision and resolution, and the tool range settings that apply to it. Several limits
 * carry companions alongside the value, such as a Raw value, a String form, a Formula or an Errors
 * string. It is a sealed PutBase subclass with only settable properties, linked to its set by
 * MeasurementSetId and optionally to another point by LinkedMeasurementPointId.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Put.Measurements;

public sealed class MeasurementPoint : PutBase
{
    public int? LinkedMeasurementPointId { get; set; }
    /// <summary>
    /// Written without the Core.Lib.Enums prefix used for the other enum properties in this class;
    /// it resolves through the using directives or the enclosing namespace.
    /// </summary>
    public HysteresisPoint HysteresisPoint { get; set; }
    /// <summary>
    /// Nullable enum, so null means no value is set, distinct from the enum's zero member.
    /// </summary>
    public Core.Lib.Enums.MeasurementNotTakenResult? MeasurementNotTakenResult { get; set; }
    public bool HideFromCertificate { get; set; }
    public string MeasurementNotTakenReason { get; set; }
    public bool IsForeign { get; set; }
    public int MeasurementSetId { get; set; }
    public int? UncertaintyBudgetId { get; set; }
    public string MuParameters { get; set; }
    /// <summary>
    /// RangeMin and RangeMax each have a String and a Formula companion; ToleranceRangeMinimum and
    /// ToleranceRangeMaximum are separate nullable decimals beside them.
    /// </summary>
    public decimal? RangeMin { get; set; }
    public string RangeMinString { get; set; }
    public string RangeMinFormula { get; set; }
    public decimal? ToleranceRangeMinimum { get; set; }
    public decimal? RangeMax { get; set; }
    public string RangeMaxString { get; set; }
    public string RangeMaxFormula { get; set; }
    public decimal? ToleranceRangeMaximum { get; set; }
    public Core.Lib.Enums.ToleranceType ToleranceType { get; set; }
    public Core.Lib.Enums.PrecisionType PrecisionType { get; set; }
    public int? AssetRangeId { get; set; }
    public Core.Lib.Enums.SpecificationMode SpecificationMode { get; set; }
    public Core.Lib.Enums.ToleranceMode ToleranceMode { get; set; }
    public Core.Lib.Enums.ToleranceUnit ToleranceUnit { get; set; }
    /// <summary>
    /// Readings and ChannelCount are non-nullable ints, so an object built without setting them
    /// reports 0.
    /// </summary>
    public int Readings { get; set; }
    public Core.Lib.Enums.MultipleChannelLogic ChannelsType { get; set; }
    public int ChannelCount { get; set; }
    public string SpecificationName { get; set; }
    public string ParameterName { get; set; }
    public string UnitOfMeasure { get; set; }
    public string DisplayFormat { get; set; }
    public int ParameterId { get; set; }
    public decimal? Precision { get; set; }
    public string ToleranceErrors { get; set; }
    public int? ToleranceDecimalPlaces { get; set; }
    public decimal? ToleranceMinimumRaw { get; set; }
    public decimal? ToleranceMaximumRaw { get; set; }
    public decimal? ToleranceMinimum { get; set; }
    public decimal? ToleranceMaximum { get; set; }
    public string PrecisionFormula { get; set; }
    public string ToleranceMaximumFormula { get; set; }
    public string ToleranceMinimumFormula { get; set; }
    public string ToleranceFormulaError { get; set; }
    public decimal? Resolution { get; set; }
    /// <summary>
    /// A plain decimal, unlike the nullable Resolution, so it reads 0 when unset;
    /// ToolResolutionCount below is an int instead, and MeasurementPointToolRange uses decimal? for
    /// its own ToolResolutionCount.
    /// </summary>
    public decimal ResolutionCount { get; set; }
    /// <summary>
    /// Marked [Obsolete], so any code that reads or writes ToolRangeId gets a compiler warning;
    /// each MeasurementPointToolRange row has a non-nullable ToolRangeId of its own.
    /// </summary>
    [Obsolete]
    public int? ToolRangeId { get; set; }
    /// <summary>
    /// Nullable enum, so null differs from the enum's zero value, whereas the non-nullable enums in
    /// this class fall back to that zero value when unset.
    /// </summary>
    public Core.Lib.Enums.ToolApplicationMode? ToolApplicationMode { get; set; }
    public int? MeasurementToolId { get; set; }
    public int? MeasurementAdditionalToolId { get; set; }
    public bool UseErrorCorrection { get; set; }
    public Core.Lib.Enums.TransformationType TransformationType { get; set; }
    public decimal? ExpectedValue { get; set; }
    public decimal? OriginalExpectedValue { get; set; }
    public string ExpectedValueRaw { get; set; }
    public int? ExpectedValueDecimalPlaces { get; set; }
    public decimal? TestValue { get; set; }
    public decimal? BaseValue { get; set; }
    public decimal? Nominal { get; set; }
    public decimal? NominalRaw { get; set; }
    public string NominalErrors { get; set; }
    public string NominalString { get; set; }
    public int? DecimalPlaces { get; set; }
    public decimal? ToolResolution { get; set; }
    public int ToolResolutionCount { get; set; }
    public decimal? ToolRangeMin { get; set; }
    public decimal? ToolRangeMax { get; set; }
    public decimal? ToolToleranceMin { get; set; }
    public decimal? ToolToleranceMax { get; set; }
    public decimal? ToolUncertainty { get; set; }
    public decimal? ToolPrecision { get; set; }
    public string ToolPrecisionFormula { get; set; }
    public Core.Lib.Enums.ToleranceType ToolToleranceType { get; set; }
    public Core.Lib.Enums.ToleranceMode ToolToleranceMode { get; set; }
    public Core.Lib.Enums.ToleranceUnit ToolToleranceUnit { get; set; }
    /// <summary>
    /// These four tool range flags are plain bools and all read false when unset.
    /// </summary>
    public bool ToolRangeSelected { get; set; }
    public bool ToolSecondaryRangeSelected { get; set; }
    public bool IsToolRangesAvailable { get; set; }
    public bool IsSecondaryToolRangesAvailable { get; set; }
    public int DisplayOrder { get; set; }
    public decimal? ConversionMultiplier { get; set; }
    public bool IsMultiTolerance { get; set; }
    /// <summary>
    /// Nullable, unlike MeasurementSet.IsAccredited, which is a plain bool; assigning the set's
    /// value here is implicit, but the other way needs a null check or GetValueOrDefault.
    /// </summary>
    public bool? IsAccredited { get; set; }
}
