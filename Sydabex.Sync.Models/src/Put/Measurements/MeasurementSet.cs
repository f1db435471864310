/*
 * Configures one measurement set in a batch: which tools and reagents are enabled, how readings
 * are entered, and how each computed figure is converted and rounded. The conversion settings
 * repeat one shape per figure (Nominal, Specification, MeanValue, SdValue, CvValue, Tol, Tar,
 * Tur): a nullable ConversionLogic, a rule expression, a nullable rounding type and method, a
 * rounding parameter string and a nullable shift. Reading has the same group without a
 * ConversionLogic. The Display and InSpec booleans read false when unset, and the Acceptable
 * limits are nullable decimals.
 */
namespace Sydabex.Sync.Models.Put.Measurements;

public sealed class MeasurementSet : PutBase
{
    public string Color { get; set; }
    public string MeasurementName { get; set; }
    public bool IsAccredited { get; set; }
    public int? FileContainerId { get; set; }
    public string ExcelFormName { get; set; }
    /// <summary>
    /// Required link to the owning MeasurementBatch; an unset value reads 0.
    /// </summary>
    public int MeasurementBatchId { get; set; }
    /// <summary>
    /// Both properties share the EnvironmentMask enum type, so a value read from one can be
    /// assigned to the other without a cast.
    /// </summary>
    public Core.Lib.Enums.EnvironmentMask EnvironmentMask { get; set; }
    public Core.Lib.Enums.EnvironmentMask EnvironmentMaskFluctuation { get; set; }
    public bool TrackEnvironmentConditionsSeparately { get; set; }
    public string Metadata { get; set; }
    /// <summary>
    /// ToolTypeId is required and reads 0 when unset, while TechniqueId and DefaultParameterId are
    /// optional and stay null.
    /// </summary>
    public int ToolTypeId { get; set; }
    public int? TechniqueId { get; set; }
    public int? DefaultParameterId { get; set; }
    public int DisplayOrder { get; set; }
    /// <summary>
    /// An int, unlike the other Display properties in this class, which are all bools.
    /// </summary>
    public int DisplayTol { get; set; }
    /// <summary>
    /// Optional; DecimalPlacesLogic, DecimalPlacesValue and SignificantFigures further down sit
    /// beside it as related settings.
    /// </summary>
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
    /// ReadingEntryLogic, ReadingEntryMath and DoubleSubstitutionSequence are non-nullable enums
    /// that fall back to their zero value when unset, unlike the nullable rounding and conversion
    /// enums that follow.
    /// </summary>
    public Core.Lib.Enums.ReadingEntryLogic ReadingEntryLogic { get; set; }
    public Core.Lib.Enums.ReadingEntryMath ReadingEntryMath { get; set; }
    public Core.Lib.Enums.DoubleSubstitutionSequence DoubleSubstitutionSequence { get; set; }
    public string ReadingRuleExpression { get; set; }
    /// <summary>
    /// Reading rounding: type and method are nullable enums, the parameter is a string and the
    /// shift an optional int; each group below repeats this shape and adds a ConversionLogic.
    /// </summary>
    public Core.Lib.Enums.RoundingType? ReadingRoundingType { get; set; }
    public Core.Lib.Enums.RoundingMethod? ReadingRoundingMethod { get; set; }
    public string ReadingRoundingParameter { get; set; }
    public int? ReadingRoundingShift { get; set; }
    /// <summary>
    /// Nominal conversion group; the Specification, MeanValue, SdValue, CvValue, Tol, Tar and Tur
    /// groups after it have the same six members in the same order.
    /// </summary>
    public Core.Lib.Enums.ConversionLogic? NominalConversionLogic { get; set; }
    public string NominalRuleExpression { get; set; }
    public Core.Lib.Enums.RoundingType? NominalRoundingType { get; set; }
    public Core.Lib.Enums.RoundingMethod? NominalRoundingMethod { get; set; }
    public string NominalRoundingParameter { get; set; }
    public int? NominalRoundingShift { get; set; }
    public Core.Lib.Enums.ConversionLogic? SpecificationConversionLogic { get; set; }
    public string SpecificationRuleExpression { get; set; }
    public Core.Lib.Enums.RoundingType? SpecificationRoundingType { get; set; }
    public Core.Lib.Enums.RoundingMethod? SpecificationRoundingMethod { get; set; }
    public string SpecificationRoundingParameter { get; set; }
    public int? SpecificationRoundingShift { get; set; }
    public Core.Lib.Enums.ConversionLogic? MeanValueConversionLogic { get; set; }
    public string MeanValueRuleExpression { get; set; }
    public Core.Lib.Enums.RoundingType? MeanValueRoundingType { get; set; }
    public Core.Lib.Enums.RoundingMethod? MeanValueRoundingMethod { get; set; }
    public string MeanValueRoundingParameter { get; set; }
    public int? MeanValueRoundingShift { get; set; }
    public Core.Lib.Enums.ConversionLogic? SdValueConversionLogic { get; set; }
    public string SdValueRuleExpression { get; set; }
    public Core.Lib.Enums.RoundingType? SdValueRoundingType { get; set; }
    public Core.Lib.Enums.RoundingMethod? SdValueRoundingMethod { get; set; }
    public string SdValueRoundingParameter { get; set; }
    public int? SdValueRoundingShift { get; set; }
    public Core.Lib.Enums.ConversionLogic? CvValueConversionLogic { get; set; }
    public string CvValueRuleExpression { get; set; }
    public Core.Lib.Enums.RoundingType? CvValueRoundingType { get; set; }
    public Core.Lib.Enums.RoundingMethod? CvValueRoundingMethod { get; set; }
    public string CvValueRoundingParameter { get; set; }
    public int? CvValueRoundingShift { get; set; }
    public Core.Lib.Enums.ConversionLogic? TolConversionLogic { get; set; }
    public string TolRuleExpression { get; set; }
    public Core.Lib.Enums.RoundingType? TolRoundingType { get; set; }
    public Core.Lib.Enums.RoundingMethod? TolRoundingMethod { get; set; }
    public string TolRoundingParameter { get; set; }
    public int? TolRoundingShift { get; set; }
    public Core.Lib.Enums.ConversionLogic? TarConversionLogic { get; set; }
    public string TarRuleExpression { get; set; }
    public Core.Lib.Enums.RoundingType? TarRoundingType { get; set; }
    public Core.Lib.Enums.RoundingMethod? TarRoundingMethod { get; set; }
    public string TarRoundingParameter { get; set; }
    public int? TarRoundingShift { get; set; }
    public Core.Lib.Enums.ConversionLogic? TurConversionLogic { get; set; }
    public string TurRuleExpression { get; set; }
    public Core.Lib.Enums.RoundingType? TurRoundingType { get; set; }
    public Core.Lib.Enums.RoundingMethod? TurRoundingMethod { get; set; }
    public string TurRoundingParameter { get; set; }
    public int? TurRoundingShift { get; set; }
    /// <summary>
    /// Nullable, so null stays apart from the enum's zero member; the guard band outcome fields
    /// (GuardBandIsValid, GuardBandResult and the limits) are on Measurement.
    /// </summary>
    public Core.Lib.Enums.GuardBandLogic? GuardBandLogic { get; set; }
    public bool DisplayMeasurementError { get; set; }
    public bool DisplaySelectedSpecification { get; set; }
    /// <summary>
    /// AcceptableError, SignificantOot and AdjustmentThreshold are optional decimals, while
    /// RequireAdjustment is a plain bool that reads false when unset.
    /// </summary>
    public decimal? AcceptableError { get; set; }
    public decimal? SignificantOot { get; set; }
    public bool RequireAdjustment { get; set; }
    public decimal? AdjustmentThreshold { get; set; }
    /// <summary>
    /// Mean, Cv, Range, Delta and Sd each have both a Display and an InSpec flag, while Max, Min,
    /// Tar, Tur, Mu and Cmc have only a Display flag.
    /// </summary>
    public bool DisplayMean { get; set; }
    public bool MeanInSpec { get; set; }
    public bool CvInSpec { get; set; }
    public bool DisplayMax { get; set; }
    public bool DisplayMin { get; set; }
    public bool DisplaySd { get; set; }
    public bool DisplayRange { get; set; }
    public bool DisplayDelta { get; set; }
    public bool RangeInSpec { get; set; }
    public bool DeltaInSpec { get; set; }
    public bool SdInSpec { get; set; }
    public bool DisplayCv { get; set; }
    public bool DisplayTar { get; set; }
    public bool DisplayTur { get; set; }
    public bool DisplayMu { get; set; }
    public bool DisplayCmc { get; set; }
    /// <summary>
    /// AcceptableMin, AcceptableMax, AcceptableCv, AcceptableTar and AcceptableTur stay null when
    /// unset, with no default limit.
    /// </summary>
    public decimal? AcceptableMin { get; set; }
    public decimal? AcceptableMax { get; set; }
    public decimal? AcceptableCv { get; set; }
    public decimal? AcceptableTar { get; set; }
    public decimal? AcceptableTur { get; set; }
    public string CustomFieldsDescription { get; set; }
    public bool AllowCustomFieldPassFail { get; set; }
    /// <summary>
    /// Non-nullable enum, so it falls back to its zero value when unset, even if
    /// AllowCustomFieldPassFail is false.
    /// </summary>
    public Core.Lib.Enums.CustomFieldResult CustomFieldResult { get; set; }
    /// <summary>
    /// DecimalPlacesValue is a string, not a number, and SignificantFigures is an optional int
    /// beside it.
    /// </summary>
    public Core.Lib.Enums.DecimalPlacesLogic DecimalPlacesLogic { get; set; }
    public string DecimalPlacesValue { get; set; }
    public int? SignificantFigures { get; set; }
    public string MeasuredValueTitle { get; set; }
    public string ChannelTitle { get; set; }
    public string SubtitlesToReadings { get; set; }
    /// <summary>
    /// Optional int with no unit stated in this class.
    /// </summary>
    public int? AcclimationTime { get; set; }
    /// <summary>
    /// A plain bool; the MaxHysteresis and MinHysteresis limits below are decimal?, the same type
    /// as Measurement.Hysteresis.
    /// </summary>
    public bool RepeatMeasurementAndCalculateHysteresis { get; set; }
    public Core.Lib.Enums.MeasurementPointOrder MeasurementPointOrder { get; set; }
    public decimal? MaxHysteresis { get; set; }
    public decimal? MinHysteresis { get; set; }

}
