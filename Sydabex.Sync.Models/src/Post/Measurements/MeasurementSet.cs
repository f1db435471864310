/*
 * Carries one measurement set for posting: the tool type and technique it uses, how readings are
 * entered, how values are converted and rounded, and which statistics and limits are shown or
 * checked. Most of the model is a repeated group of rule and rounding fields, one group per value
 * kind, all nullable so each can be left unset. The set refers to a measurement batch by
 * MeasurementBatchId, and measurement points refer back to it through their MeasurementSetId.
 */
using System;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Entities;

namespace Sydabex.Sync.Models.Post.Measurements;

public sealed class MeasurementSet : PostBase, IVersionable, IUpdatedOnUtc
{
    public string? Color { get; set; }
    public string? MeasurementName { get; set; }
    public bool IsAccredited { get; set; }
    public int? FileContainerId { get; set; }
    public string? ExcelFormName { get; set; }
    public int MeasurementBatchId { get; set; }
    /// <summary>
    /// Two separate EnvironmentMask values, one named for the conditions themselves and one for
    /// their fluctuation.
    /// </summary>
    public EnvironmentMask EnvironmentMask { get; set; }
    public EnvironmentMask EnvironmentMaskFluctuation { get; set; }
    public bool TrackEnvironmentConditionsSeparately { get; set; }
    public string? Metadata { get; set; }
    public int ToolTypeId { get; set; }
    public int? TechniqueId { get; set; }
    public int? DefaultParameterId { get; set; }
    public int DisplayOrder { get; set; }
    /// <summary>
    /// An int, unlike the boolean Display flags further down, so it can hold more than two states.
    /// </summary>
    public int DisplayTol { get; set; }
    public int? DecimalPlaces { get; set; }
    public bool UseExpectedValue { get; set; }
    public bool UseBaseValue { get; set; }
    public bool SetExpectedValueFromTool { get; set; }
    public bool AllowManualPassFail { get; set; }
    public bool IsPrimaryToolEnabled { get; set; }
    public bool IsSecondaryToolEnabled { get; set; }
    public bool IsReagentEnabled { get; set; }
    public bool IsManualEntryProhibited { get; set; }
    public bool DisplayAmbiguousPassFail { get; set; }
    /// <summary>
    /// Reading entry is described by three enums; being non-nullable, each reads its zero member
    /// when unset.
    /// </summary>
    public ReadingEntryLogic ReadingEntryLogic { get; set; }
    public ReadingEntryMath ReadingEntryMath { get; set; }
    public DoubleSubstitutionSequence DoubleSubstitutionSequence { get; set; }
    /// <summary>
    /// The reading group has a rule expression and four rounding fields but, unlike the groups
    /// after it, no ConversionLogic field.
    /// </summary>
    public string? ReadingRuleExpression { get; set; }
    public RoundingType? ReadingRoundingType { get; set; }
    public RoundingMethod? ReadingRoundingMethod { get; set; }
    public string? ReadingRoundingParameter { get; set; }
    public int? ReadingRoundingShift { get; set; }
    /// <summary>
    /// From Nominal through Tur, each value kind has the same six nullable fields: conversion
    /// logic, rule expression, rounding type, method, parameter and shift.
    /// </summary>
    public ConversionLogic? NominalConversionLogic { get; set; }
    public string? NominalRuleExpression { get; set; }
    public RoundingType? NominalRoundingType { get; set; }
    public RoundingMethod? NominalRoundingMethod { get; set; }
    public string? NominalRoundingParameter { get; set; }
    public int? NominalRoundingShift { get; set; }
    public ConversionLogic? SpecificationConversionLogic { get; set; }
    public string? SpecificationRuleExpression { get; set; }
    public RoundingType? SpecificationRoundingType { get; set; }
    public RoundingMethod? SpecificationRoundingMethod { get; set; }
    public string? SpecificationRoundingParameter { get; set; }
    public int? SpecificationRoundingShift { get; set; }
    public ConversionLogic? MeanValueConversionLogic { get; set; }
    public string? MeanValueRuleExpression { get; set; }
    public RoundingType? MeanValueRoundingType { get; set; }
    public RoundingMethod? MeanValueRoundingMethod { get; set; }
    public string? MeanValueRoundingParameter { get; set; }
    public int? MeanValueRoundingShift { get; set; }
    public ConversionLogic? SdValueConversionLogic { get; set; }
    public string? SdValueRuleExpression { get; set; }
    public RoundingType? SdValueRoundingType { get; set; }
    public RoundingMethod? SdValueRoundingMethod { get; set; }
    public string? SdValueRoundingParameter { get; set; }
    public int? SdValueRoundingShift { get; set; }
    public ConversionLogic? CvValueConversionLogic { get; set; }
    public string? CvValueRuleExpression { get; set; }
    public RoundingType? CvValueRoundingType { get; set; }
    public RoundingMethod? CvValueRoundingMethod { get; set; }
    public string? CvValueRoundingParameter { get; set; }
    public int? CvValueRoundingShift { get; set; }
    public ConversionLogic? TolConversionLogic { get; set; }
    public string? TolRuleExpression { get; set; }
    public RoundingType? TolRoundingType { get; set; }
    public RoundingMethod? TolRoundingMethod { get; set; }
    public string? TolRoundingParameter { get; set; }
    public int? TolRoundingShift { get; set; }
    public ConversionLogic? TarConversionLogic { get; set; }
    public string? TarRuleExpression { get; set; }
    public RoundingType? TarRoundingType { get; set; }
    public RoundingMethod? TarRoundingMethod { get; set; }
    public string? TarRoundingParameter { get; set; }
    public int? TarRoundingShift { get; set; }
    public ConversionLogic? TurConversionLogic { get; set; }
    public string? TurRuleExpression { get; set; }
    public RoundingType? TurRoundingType { get; set; }
    public RoundingMethod? TurRoundingMethod { get; set; }
    public string? TurRoundingParameter { get; set; }
    public int? TurRoundingShift { get; set; }
    /// <summary>
    /// Nullable, so guard banding can be left unset rather than taking the enum's zero member.
    /// </summary>
    public GuardBandLogic? GuardBandLogic { get; set; }
    public bool DisplayMeasurementError { get; set; }
    public bool DisplaySelectedSpecification { get; set; }
    public decimal? AcceptableError { get; set; }
    public decimal? SignificantOot { get; set; }
    public bool RequireAdjustment { get; set; }
    public decimal? AdjustmentThreshold { get; set; }
    /// <summary>
    /// Display flags choose which statistics are shown, and paired InSpec flags cover mean, CV, SD,
    /// delta and range; each flag is set on its own, with no rule here tying an InSpec flag to its
    /// Display flag.
    /// </summary>
    public bool DisplayMean { get; set; }
    public bool MeanInSpec { get; set; }
    public bool CvInSpec { get; set; }
    public bool DisplayMax { get; set; }
    public bool DisplayMin { get; set; }
    public bool DisplaySd { get; set; }
    public bool DisplayDelta { get; set; }
    public bool DisplayRange { get; set; }
    public bool SdInSpec { get; set; }
    public bool DeltaInSpec { get; set; }
    public bool RangeInSpec { get; set; }
    public bool DisplayCv { get; set; }
    public bool DisplayTar { get; set; }
    public bool DisplayTur { get; set; }
    public bool DisplayMu { get; set; }
    public bool DisplayCmc { get; set; }
    /// <summary>
    /// Acceptable limits as nullable decimals, so an unset limit stays distinct from zero; the CV,
    /// TAR and TUR limits are named like the DisplayCv, DisplayTar and DisplayTur flags above.
    /// </summary>
    public decimal? AcceptableMin { get; set; }
    public decimal? AcceptableMax { get; set; }
    public decimal? AcceptableCv { get; set; }
    public decimal? AcceptableTar { get; set; }
    public decimal? AcceptableTur { get; set; }
    public string? MeasuredValueTitle { get; set; }
    public string? ChannelTitle { get; set; }
    public string? SubtitlesToReadings { get; set; }
    public string? CustomFieldsDescription { get; set; }
    public bool AllowCustomFieldPassFail { get; set; }
    public CustomFieldResult CustomFieldResult { get; set; }
    /// <summary>
    /// Decimal places are given by a logic enum plus a string value, with SignificantFigures as a
    /// separate nullable count; the string is not parsed here.
    /// </summary>
    public DecimalPlacesLogic DecimalPlacesLogic { get; set; }
    public string? DecimalPlacesValue { get; set; }
    public int? SignificantFigures { get; set; }
    public byte[] DataVersion { get; set; }
    public int? AcclimationTime { get; set; }
    public DateTime UpdatedOnUtc { get; set; }
    /// <summary>
    /// Hysteresis settings: a flag to repeat the measurement and calculate hysteresis, a point
    /// order, and nullable max and min limits; MeasurementPoint carries its own HysteresisPoint
    /// value.
    /// </summary>
    public bool RepeatMeasurementAndCalculateHysteresis { get; set; }
    public MeasurementPointOrder MeasurementPointOrder { get; set; }
    public decimal? MaxHysteresis { get; set; }
    public decimal? MinHysteresis { get; set; }
}
