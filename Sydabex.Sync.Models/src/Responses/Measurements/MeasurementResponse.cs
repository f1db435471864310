/*
 * Defines three flat carriers for measurement data. MeasurementResponse holds one recorded result,
 * MeasurementSetResponse holds the settings for a set of readings, and MeasurementToolResponse
 * holds a tool tied to a service order item. They point to one another and to other records only
 * through integer ids such as MeasurementBatchId and ServiceOrderItemId, never through object
 * references. None of the classes validates or computes anything; each value is held as it was
 * set.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Sync.Models.Responses.Measurements
{
    public sealed class MeasurementResponse : BaseResponse
    {
        /// <summary>
        /// Both timestamps are non-nullable, so an unset one reads as DateTime.MinValue. The
        /// DateTime type itself does not force its Kind to Utc.
        /// </summary>
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        /// <summary>
        /// Values is held as one raw string that nothing in these classes parses. ValuesErrors and
        /// ValuesDecimalPlaces go with it the way the companions below go with each statistic.
        /// </summary>
        public string Values { get; set; }
        public string ValuesErrors { get; set; }
        public int? ValuesDecimalPlaces { get; set; }
        /// <summary>
        /// Mean, SD, TOL, CV, TUR and TAR each come as four members: the value, a Raw value, an
        /// Errors string and a DecimalPlaces count. All four are nullable, so null means not
        /// supplied rather than zero.
        /// </summary>
        public double? Mean { get; set; }
        public double? MeanRaw { get; set; }
        public string MeanErrors { get; set; }
        public int? MeanDecimalPlaces { get; set; }
        public double? SD { get; set; }
        public double? SDRaw { get; set; }
        public string SDErrors { get; set; }
        public int? SDDecimalPlaces { get; set; }
        public double? TOL { get; set; }
        public double? TOLRaw { get; set; }
        public string TOLErrors { get; set; }
        public int? TOLDecimalPlaces { get; set; }
        /// <summary>
        /// Range and Delta, like CMC, MU, MaxValue, MinValue, Error and LabMU further down, have no
        /// Raw, Errors or DecimalPlaces companions.
        /// </summary>
        public double? Range { get; set; }
        public double? Delta { get; set; }
        public double? CV { get; set; }
        public double? CVRaw { get; set; }
        public string CVErrors { get; set; }
        public int? CVDecimalPlaces { get; set; }
        public double? CMC { get; set; }
        public string CMCComments { get; set; }
        public double? MU { get; set; }
        public double? TUR { get; set; }
        public double? TURRaw { get; set; }
        public string TURErrors { get; set; }
        public int? TURDecimalPlaces { get; set; }
        public double? TAR { get; set; }
        public double? TARRaw { get; set; }
        public string TARErrors { get; set; }
        public int? TARDecimalPlaces { get; set; }
        public double? MaxValue { get; set; }
        public double? MinValue { get; set; }
        public double? Error { get; set; }
        public double? LabMU { get; set; }
        /// <summary>
        /// DisplayUncertainty is text while CalculatedUncertainty is a double. The class keeps them
        /// independently and derives neither from the other.
        /// </summary>
        public string DisplayUncertainty { get; set; }
        public double? CalculatedUncertainty { get; set; }
        public bool LockUncertaintyBudget { get; set; }
        /// <summary>
        /// Non-nullable enum, so an unset result takes the enum's zero value rather than a missing
        /// marker.
        /// </summary>
        public MeasurementResult Result { get; set; }
        public int? Channel { get; set; }
        public int? UpdatedById { get; set; }
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Nullable, unlike UpdatedOnUtc above, so the two can disagree; nothing here keeps them in
        /// step.
        /// </summary>
        public DateTime? UpdatedOn { get; set; }
        /// <summary>
        /// Three required ids, each zero when unset, are followed by four optional ids that may be
        /// null.
        /// </summary>
        public int MeasurementBatchId { get; set; }
        public int MeasurementPointId { get; set; }
        public int ServiceOrderItemId { get; set; }
        public int? MeasurementToolId { get; set; }
        public int? MeasurementAdditionalToolId { get; set; }
        public int? MeasurementConditionId { get; set; }
        public int? UncertaintyBudgetId { get; set; }
        /// <summary>
        /// Carried as an opaque byte array; the class neither reads nor compares it.
        /// </summary>
        public byte[] DataVersion { get; set; }

        /// <summary>
        /// The accuracy-class and guard-band bounds are decimal while the statistics above are
        /// double, so comparing them in C# needs an explicit cast.
        /// </summary>
        public string AccuracyClass { get; set; }
        public decimal? AccuracyClassMin { get; set; }
        public decimal? AccuracyClassMax { get; set; }
        /// <summary>
        /// Both are bool?, which gives three states: true, false, or null for no value.
        /// </summary>
        public bool? GuardBandIsValid { get; set; }
        public bool? GuardBandResult { get; set; }
        public string GuardBandString { get; set; }
        public decimal? GuardBandMin { get; set; }
        public decimal? GuardBandMax { get; set; }
    }

    /// <summary>
    /// Holds the configuration for one set of measurements. It covers display switches, acceptance
    /// limits and environment options, plus a repeated block of conversion and rounding settings
    /// for each derived quantity.
    /// </summary>
    public sealed class MeasurementSetResponse : BaseResponse
    {
        public string Color { get; set; }
        public string MeasurementName { get; set; }        
        public bool IsAccredited { get; set; }
        /// <summary>
        /// Two properties share the EnvironmentMask type and are set independently of each other.
        /// </summary>
        public EnvironmentMask EnvironmentMask { get; set; }
        public EnvironmentMask EnvironmentMaskFluctuation { get; set; }
        public bool TrackEnvironmentConditionsSeparately { get; set; }
        public int ToolTypeId { get; set; }
        public int MeasurementBatchId { get; set; }
        public int? DefaultParameterId { get; set; }
        public int? TechniqueId { get; set; }             
        public int DisplayOrder { get; set; }
        /// <summary>
        /// DecimalPlaces, SignificantFigures and the DecimalPlacesLogic/DecimalPlacesValue pair are
        /// separate settings. Their interplay is left to the code that reads them.
        /// </summary>
        public int? DecimalPlaces { get; set; }
        public bool UseExpectedValue { get; set; }
        public bool SetExpectedValueFromTool { get; set; }
        public bool UseBaseValue { get; set; }     
        public bool AllowManualPassFail { get; set; }
        public bool IsPrimaryToolEnabled { get; set; }
        public bool IsSecondaryToolEnabled { get; set; }
        public bool IsReagentEnabled { get; set; }
        public bool IsManualEntryProhibited { get; set; }
        public bool DisplayAmbiguousPassFail { get; set; }
        /// <summary>
        /// Nullable, so a set may have no guard-band logic, unlike the non-nullable logic enums
        /// further down.
        /// </summary>
        public GuardBandLogic? GuardBandLogic { get; set; }
        public bool DisplayMeasurementError { get; set; }
        public bool DisplaySelectedSpecification { get; set; }
        /// <summary>
        /// Acceptance limits are decimal?, so null means no limit was supplied. AcceptableMin and
        /// AcceptableMax further down are not checked to be in order.
        /// </summary>
        public decimal? AcceptableError { get; set; }
        public decimal? SignificantOot { get; set; }
        public bool RequireAdjustment { get; set; }
        public decimal? AdjustmentThreshold { get; set; }
        /// <summary>
        /// Display and InSpec switches are separate booleans, so any pairing is allowed, such as a
        /// statistic checked against spec without being shown.
        /// </summary>
        public bool DisplayMean { get; set; }
        public bool MeanInSpec { get; set; }
        public bool CvInSpec { get; set; }
        public bool DeltaInSpec { get; set; }
        public bool RangeInSpec { get; set; }
        public bool DisplayMax { get; set; }
        public bool DisplayMin { get; set; }
        public bool DisplaySd { get; set; }
        public bool DisplayDelta { get; set; }
        public bool DisplayRange { get; set; }
        public bool SdInSpec { get; set; }
        public bool DisplayCv { get; set; }
        public bool DisplayTar { get; set; }
        public bool DisplayTur { get; set; }
        public bool DisplayMu { get; set; }
        public bool DisplayCmc { get; set; }
        public bool DisplayTol { get; set; }
        public decimal? AcceptableMin { get; set; }
        public decimal? AcceptableMax { get; set; }
        public bool AllowCustomFieldPassFail { get; set; }
        /// <summary>
        /// Non-nullable enum, so it takes the zero value when unset.
        /// </summary>
        public CustomFieldResult CustomFieldResult { get; set; }
        public DecimalPlacesLogic DecimalPlacesLogic { get; set; }
        public string DecimalPlacesValue { get; set; }
        public int? FileContainerId { get; set; }
        public decimal? AcceptableCv { get; set; }
        public decimal? AcceptableTar { get; set; }
        public decimal? AcceptableTur { get; set; }
        public int? SignificantFigures { get; set; }
        public string CustomFieldsDescription { get; set; }
        public byte[] DataVersion { get; set; }
        public int? AcclimationTime { get; set; }

        /// <summary>
        /// The reading block uses three non-nullable enums, ReadingEntryLogic, ReadingEntryMath and
        /// DoubleSubstitutionSequence. These are followed by the same expression and rounding
        /// fields as the blocks below.
        /// </summary>
        public ReadingEntryLogic ReadingEntryLogic { get; set; }
        public ReadingEntryMath ReadingEntryMath { get; set; }
        public DoubleSubstitutionSequence DoubleSubstitutionSequence { get; set; }
        public string ReadingRuleExpression { get; set; }
        public RoundingType? ReadingRoundingType { get; set; }
        public RoundingMethod? ReadingRoundingMethod { get; set; }
        public string ReadingRoundingParameter { get; set; }
        public int? ReadingRoundingShift { get; set; }

        /// <summary>
        /// Nominal, Specification, MeanValue, SdValue, CvValue, Tol, Tar and Tur each repeat one
        /// six-member block: a nullable ConversionLogic, a rule expression, nullable rounding type
        /// and method, a string parameter and a nullable shift. This mirrors
        /// ConversionRuleResponse, except that there the rounding type and method are required and
        /// a rule name stands in place of the logic value. For example, a set with no nominal
        /// conversion can leave all six Nominal members null.
        /// </summary>
        public ConversionLogic? NominalConversionLogic { get; set; }
        public string NominalRuleExpression { get; set; }
        public RoundingType? NominalRoundingType { get; set; }
        public RoundingMethod? NominalRoundingMethod { get; set; }
        public string NominalRoundingParameter { get; set; }
        public int? NominalRoundingShift { get; set; }

        public ConversionLogic? SpecificationConversionLogic { get; set; }
        public string SpecificationRuleExpression { get; set; }
        public RoundingType? SpecificationRoundingType { get; set; }
        public RoundingMethod? SpecificationRoundingMethod { get; set; }
        public string SpecificationRoundingParameter { get; set; }
        public int? SpecificationRoundingShift { get; set; }

        public ConversionLogic? MeanValueConversionLogic { get; set; }
        public string MeanValueRuleExpression { get; set; }
        public RoundingType? MeanValueRoundingType { get; set; }
        public RoundingMethod? MeanValueRoundingMethod { get; set; }
        public string MeanValueRoundingParameter { get; set; }
        public int? MeanValueRoundingShift { get; set; }

        public ConversionLogic? SdValueConversionLogic { get; set; }
        public string SdValueRuleExpression { get; set; }
        public RoundingType? SdValueRoundingType { get; set; }
        public RoundingMethod? SdValueRoundingMethod { get; set; }
        public string SdValueRoundingParameter { get; set; }
        public int? SdValueRoundingShift { get; set; }

        public ConversionLogic? CvValueConversionLogic { get; set; }
        public string CvValueRuleExpression { get; set; }
        public RoundingType? CvValueRoundingType { get; set; }
        public RoundingMethod? CvValueRoundingMethod { get; set; }
        public string CvValueRoundingParameter { get; set; }
        public int? CvValueRoundingShift { get; set; }

        public ConversionLogic? TolConversionLogic { get; set; }
        public string TolRuleExpression { get; set; }
        public RoundingType? TolRoundingType { get; set; }
        public RoundingMethod? TolRoundingMethod { get; set; }
        public string TolRoundingParameter { get; set; }
        public int? TolRoundingShift { get; set; }

        public ConversionLogic? TarConversionLogic { get; set; }
        public string TarRuleExpression { get; set; }
        public RoundingType? TarRoundingType { get; set; }
        public RoundingMethod? TarRoundingMethod { get; set; }
        public string TarRoundingParameter { get; set; }
        public int? TarRoundingShift { get; set; }

        public ConversionLogic? TurConversionLogic { get; set; }
        public string TurRuleExpression { get; set; }
        public RoundingType? TurRoundingType { get; set; }
        public RoundingMethod? TurRoundingMethod { get; set; }
        public string TurRoundingParameter { get; set; }
        public int? TurRoundingShift { get; set; }

        /// <summary>
        /// The titles are free text, and SubtitlesToReadings is a single string that nothing here
        /// splits.
        /// </summary>
        public string MeasuredValueTitle { get; set; }
        public string ChannelTitle { get; set; }
        public string SubtitlesToReadings { get; set; }
        /// <summary>
        /// MaxHysteresis and MinHysteresis are separate optional decimals with no check that the
        /// minimum stays at or below the maximum.
        /// </summary>
        public decimal? MaxHysteresis { get; set; }
        public decimal? MinHysteresis { get; set; }
        /// <summary>
        /// Metadata is one free-form string that no code here parses.
        /// </summary>
        public string Metadata { get; set; }
    }


    /// <summary>
    /// Describes a tool tied to a service order item. It pairs ids and service dates with
    /// descriptive text such as name, site, serial number and manufacturer.
    /// </summary>
    public sealed class MeasurementToolResponse : BaseResponse
    {
        /// <summary>
        /// MainMeasurementToolId is optional and IsAuxiliary is a separate flag, so the class does
        /// not require the id when the flag is set.
        /// </summary>
        public int? MainMeasurementToolId { get; set; }
        public int? ToolId { get; set; }
        public int ServiceOrderItemId { get; set; }
        public bool IsAuxiliary { get; set; }
        /// <summary>
        /// Both service dates are nullable, and no order between them is enforced.
        /// </summary>
        public DateTime? LastServiceDate { get; set; }
        public DateTime? NextServiceDate { get; set; }
        public string CalibratedBy { get; set; }
        public string CertificateNumber { get; set; }

        public string ToolName { get; set; }
        public string ToolSite { get; set; }
        public string ToolRoom { get; set; }
        public string ToolStation { get; set; }
        public string ToolLocation { get; set; }
        public string ToolTypeName { get; set; }
        public string AssetTag { get; set; }
        public string AssetUser { get; set; }
        public string ToolDescription { get; set; }
        public string Manufacturer { get; set; }
        public string ManufacturerPartNumber { get; set; }
        public string SerialNumber { get; set; }
        public byte[] DataVersion { get; set; }
        public string EquipmentId { get; set; }
        /// <summary>
        /// Non-nullable enum, so an unset tool type takes the enum's zero value.
        /// </summary>
        public MeasurementToolType MeasurementToolType { get; set; }
    }
}
