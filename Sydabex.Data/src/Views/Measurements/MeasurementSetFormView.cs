/*
 * Holds the settings of one measurement set on a measurement form. These cover its name and
 * display order, tool enabling, decimal-place and reading-entry rules, which statistics to display
 * and check, acceptance thresholds, per-quantity conversion and rounding rules, and hysteresis
 * options. It is data only; nothing here evaluates the rules.
 */
namespace Sydabex.Data.Views.Measurements
{
    using Sydabex.Core.Lib.Enums;

    public class MeasurementSetFormView
    {
        public int MeasurementSetId { get; set; }

        /// <summary>
        /// A set belongs to one batch through MeasurementBatchId, and points refer back to the set
        /// through MeasurementPointFormView.MeasurementSetId.
        /// </summary>
        public int MeasurementBatchId { get; set; }

        public string Color { get; set; }

        public string MeasurementName { get; set; }

        public EnvironmentMask EnvironmentMask { get; set; }

        public string ExcelFormName { get; set; }

        public int ToolTypeId { get; set; }

        public int DisplayOrder { get; set; }

        public bool IsAccredited { get; set; }

        public int? DefaultParameterId { get; set; }

        /// <summary>
        /// Decimal places come from three fields: a nullable fixed count, a DecimalPlacesLogic
        /// choice and a DecimalPlacesValue string. SignificantFigures is a separate nullable count,
        /// and this class does not decide which of them applies.
        /// </summary>
        public int? DecimalPlaces { get; set; }

        public bool UseExpectedValue { get; set; }

        public bool UseBaseValue { get; set; }

        public bool AllowManualPassFail { get; set; }

        /// <summary>
        /// Three flags enable the primary tool, secondary tool and reagent inputs;
        /// IsManualEntryProhibited is independent of them.
        /// </summary>
        public bool IsPrimaryToolEnabled { get; set; }

        public bool IsSecondaryToolEnabled { get; set; }

        public bool IsReagentEnabled { get; set; }

        public bool IsManualEntryProhibited { get; set; }

        public DecimalPlacesLogic DecimalPlacesLogic { get; set; }

        public string DecimalPlacesValue { get; set; }

        public int? SignificantFigures { get; set; }

        public bool DisplayAmbiguousPassFail { get; set; }

        /// <summary>
        /// ReadingEntryLogic, ReadingEntryMath and DoubleSubstitutionSequence are non-nullable
        /// enums, so each always holds a value, the enum's default member when unset.
        /// </summary>
        public ReadingEntryLogic ReadingEntryLogic { get; set; }

        public ReadingEntryMath ReadingEntryMath { get; set; }

        public DoubleSubstitutionSequence DoubleSubstitutionSequence { get; set; }

        /// <summary>
        /// Start of the first rule-and-rounding group, for readings: an expression string, a
        /// nullable rounding type and method, a parameter string and a nullable shift. The same
        /// fields repeat below for Nominal, Specification, MeanValue, SdValue, CvValue, Tol, Tar
        /// and Tur, each of those also led by a nullable ConversionLogic that the reading group
        /// lacks.
        /// </summary>
        public string ReadingRuleExpression { get; set; }

        public RoundingType? ReadingRoundingType { get; set; }

        public RoundingMethod? ReadingRoundingMethod { get; set; }

        public string ReadingRoundingParameter { get; set; }

        public int? ReadingRoundingShift { get; set; }

        /// <summary>
        /// Nullable, so null means no guard-band choice is stored.
        /// </summary>
        public GuardBandLogic? GuardBandLogic { get; set; }

        /// <summary>
        /// The Display* flags and the matching *InSpec flags (MeanInSpec, CvInSpec, SdInSpec,
        /// RangeInSpec, DeltaInSpec) are separate booleans, and neither implies the other in this
        /// class.
        /// </summary>
        public bool DisplayMeasurementError { get; set; }

        public bool DisplaySelectedSpecification { get; set; }

        /// <summary>
        /// AcceptableError, SignificantOot and AdjustmentThreshold are nullable, so null means no
        /// value is stored. RequireAdjustment is a plain flag and is not derived from
        /// AdjustmentThreshold.
        /// </summary>
        public decimal? AcceptableError { get; set; }

        public decimal? SignificantOot { get; set; }

        public bool RequireAdjustment { get; set; }

        public decimal? AdjustmentThreshold { get; set; }

        public bool DisplayMean { get; set; }

        public bool MeanInSpec { get; set; }

        public bool CvInSpec { get; set; }

        public bool DisplayMax { get; set; }

        public bool DisplayMin { get; set; }

        public bool DisplaySd { get; set; }

        public bool SdInSpec { get; set; }

        public bool DisplayCv { get; set; }

        public bool DisplayTar { get; set; }

        public bool DisplayTur { get; set; }

        public bool DisplayMu { get; set; }

        public bool DisplayCmc { get; set; }

        public bool DisplayTol { get; set; }

        public bool DisplayRange { get; set; }

        public bool DisplayDelta { get; set; }

        public bool RangeInSpec { get; set; }

        public bool DeltaInSpec { get; set; }

        /// <summary>
        /// The Acceptable* limits are nullable and independent of the Display* and *InSpec flags
        /// above, so a flag can be set while its limit is null.
        /// </summary>
        public decimal? AcceptableCv { get; set; }

        public decimal? AcceptableMin { get; set; }

        public decimal? AcceptableMax { get; set; }

        public decimal? AcceptableTar { get; set; }

        public decimal? AcceptableTur { get; set; }

        public string CustomFieldsDescription { get; set; }

        /// <summary>
        /// AllowCustomFieldPassFail and CustomFieldResult are separate fields. CustomFieldResult is
        /// non-nullable, so it holds its default member when unset.
        /// </summary>
        public bool AllowCustomFieldPassFail { get; set; }

        public CustomFieldResult CustomFieldResult { get; set; }

        /// <summary>
        /// The nominal group begins here: a nullable ConversionLogic, then the same expression and
        /// rounding fields as the reading group. Every later group has this shape.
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
        /// TechniqueId and AcclimationTime are nullable, so null means none is set.
        /// </summary>
        public int? TechniqueId { get; set; }

        public int? AcclimationTime { get; set; }

        public string MeasuredValueTitle { get; set; }

        public string ChannelTitle { get; set; }

        public string SubtitlesToReadings { get; set; }

        /// <summary>
        /// Hysteresis options are a repeat flag, a MeasurementPointOrder enum, and nullable max and
        /// min hysteresis limits. Each point separately carries its own HysteresisPoint and link in
        /// MeasurementPointFormView.
        /// </summary>
        public bool RepeatMeasurementAndCalculateHysteresis { get; set; }

        public MeasurementPointOrder MeasurementPointOrder { get; set; }

        public decimal? MaxHysteresis { get; set; }

        public decimal? MinHysteresis { get; set; }
    }
}
