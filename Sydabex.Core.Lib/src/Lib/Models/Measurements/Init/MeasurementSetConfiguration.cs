/*
 * Holds the settings a measurement set is built from, with no logic beyond picking values: general
 * display and tool flags, a block of rounding settings for each kind of value, display and in-spec
 * flags, the field list, and paired As Found and As Left limits. The Get methods take a batch type
 * and choose one member of a pair through IsAsFound, so both members of a pair must be filled for
 * both batch types to read a value. An unset nullable limit comes back as null, while an unset
 * count or enum comes back as its default.
 */
using System.Collections.Generic;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Measurements.Init
{
    /// <summary>
    /// The template a measurement set is created from: the settings of one service measurement,
    /// with the values that differ between the As Found and the As Left batch kept apart.
    /// </summary>
    public class MeasurementSetConfiguration
    {
        public string Color { get; set; }

        public string MeasurementName { get; set; }

        public bool IsAccredited { get; set; }

        public int? FileContainerId { get; set; }

        public string ExcelFormName { get; set; }

        public int? TechniqueId { get; set; }

        /// <summary>
        /// EnvironmentMask and EnvironmentMaskFluctuation share one enum type but are set
        /// independently of each other.
        /// </summary>
        public EnvironmentMask EnvironmentMask { get; set; }

        public EnvironmentMask EnvironmentMaskFluctuation { get; set; }

        public bool TrackEnvironmentConditionsSeparately { get; set; }

        public int ToolTypeId { get; set; }

        public int DefaultParameterId { get; set; }

        public int DisplayOrder { get; set; }

        /// <summary>
        /// Nullable, so a set without a decimal place count holds null rather than 0.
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

        public bool IsMetConnectionEnabled { get; set; }

        /// <summary>
        /// Decimal places can also be driven by this logic, with its value kept as text and
        /// SignificantFigures as a nullable count.
        /// </summary>
        public DecimalPlacesLogic DecimalPlacesLogic { get; set; }

        public string DecimalPlacesValue { get; set; }

        public int? SignificantFigures { get; set; }

        public bool DisplayAmbiguousPassFail { get; set; }

        public ReadingEntryLogic ReadingEntryLogic { get; set; }

        public ReadingEntryMath ReadingEntryMath { get; set; }

        public DoubleSubstitutionSequence DoubleSubstitutionSequence { get; set; }

        public string ReadingRuleExpression { get; set; }

        /// <summary>
        /// Reading rounding: type and method are nullable, the parameter is text and the shift a
        /// nullable int, so each can be left unset on its own. This block has no ConversionLogic,
        /// unlike the blocks that follow.
        /// </summary>
        public RoundingType? ReadingRoundingType { get; set; }

        public RoundingMethod? ReadingRoundingMethod { get; set; }

        public string ReadingRoundingParameter { get; set; }

        public int? ReadingRoundingShift { get; set; }

        /// <summary>
        /// Starts the six-setting pattern repeated for Specification, MeanValue, SdValue, CvValue,
        /// Tol, Tar and Tur: a nullable ConversionLogic, a rule expression, then type, method,
        /// parameter and shift for rounding.
        /// </summary>
        public ConversionLogic? NominalConversionLogic { get; set; }

        public string NominalRuleExpression { get; set; }

        public RoundingType? NominalRoundingType { get; set; }

        public RoundingMethod? NominalRoundingMethod { get; set; }

        public string NominalRoundingParameter { get; set; }

        public int? NominalRoundingShift { get; set; }

        /// <summary>
        /// Specification values follow the same six-setting pattern as Nominal.
        /// </summary>
        public ConversionLogic? SpecificationConversionLogic { get; set; }

        public string SpecificationRuleExpression { get; set; }

        public RoundingType? SpecificationRoundingType { get; set; }

        public RoundingMethod? SpecificationRoundingMethod { get; set; }

        public string SpecificationRoundingParameter { get; set; }

        public int? SpecificationRoundingShift { get; set; }

        /// <summary>
        /// Mean value settings, same pattern as Nominal.
        /// </summary>
        public ConversionLogic? MeanValueConversionLogic { get; set; }

        public string MeanValueRuleExpression { get; set; }

        public RoundingType? MeanValueRoundingType { get; set; }

        public RoundingMethod? MeanValueRoundingMethod { get; set; }

        public string MeanValueRoundingParameter { get; set; }

        public int? MeanValueRoundingShift { get; set; }

        /// <summary>
        /// Sd value settings, same pattern as Nominal.
        /// </summary>
        public ConversionLogic? SdValueConversionLogic { get; set; }

        public string SdValueRuleExpression { get; set; }

        public RoundingType? SdValueRoundingType { get; set; }

        public RoundingMethod? SdValueRoundingMethod { get; set; }

        public string SdValueRoundingParameter { get; set; }

        public int? SdValueRoundingShift { get; set; }

        /// <summary>
        /// Cv value settings, same pattern as Nominal.
        /// </summary>
        public ConversionLogic? CvValueConversionLogic { get; set; }

        public string CvValueRuleExpression { get; set; }

        public RoundingType? CvValueRoundingType { get; set; }

        public RoundingMethod? CvValueRoundingMethod { get; set; }

        public string CvValueRoundingParameter { get; set; }

        public int? CvValueRoundingShift { get; set; }

        /// <summary>
        /// The Tol, Tar and Tur blocks below complete the same pattern.
        /// </summary>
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
        /// Nullable, so a set can carry no guard band logic at all.
        /// </summary>
        public GuardBandLogic? GuardBandLogic { get; set; }

        /// <summary>
        /// Display flags; Mean, Sd, Cv, Range and Delta also have a matching InSpec flag, while
        /// Max, Min, Tar, Tur, Mu, Cmc and Tol have a display flag only.
        /// </summary>
        public bool DisplayMeasurementError { get; set; }

        public bool DisplaySelectedSpecification { get; set; }

        public bool RequireAdjustment { get; set; }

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
        /// Free-text titles and descriptions, null when not set.
        /// </summary>
        public string MeasuredValueTitle { get; set; }

        public string ChannelTitle { get; set; }

        public string SubtitlesToReadings { get; set; }

        public string CustomFieldsDescription { get; set; }

        public bool AllowCustomFieldPassFail { get; set; }

        public string MeasurementPointsNames { get; set; }

        public bool RepeatMeasurementAndCalculateHysteresis { get; set; }

        /// <summary>
        /// Non-nullable enum, so an unset order is its zero member.
        /// </summary>
        public MeasurementPointOrder MeasurementPointOrder { get; set; }

        /// <summary>
        /// Not initialized here, so null until assigned; each entry works out its own start value
        /// through GetValue.
        /// </summary>
        public List<MeasurementFieldConfiguration> MeasurementFields { get; set; }

        /// <summary>
        /// Point counts are nullable, while the reading counts below are plain ints that default to
        /// 0.
        /// </summary>
        public int? AsFoundPoints { get; set; }

        public int? AsLeftPoints { get; set; }

        public int AsFoundReadings { get; set; }

        public int AsLeftReadings { get; set; }

        public MultipleChannelLogic AsFoundChannelLogic { get; set; }

        public MultipleChannelLogic AsLeftChannelLogic { get; set; }

        /// <summary>
        /// The acceptable limits are nullable decimals, so a missing limit is null on either side
        /// and never falls back to the other side.
        /// </summary>
        public decimal? AsFoundAcceptableMin { get; set; }

        public decimal? AsLeftAcceptableMin { get; set; }

        public decimal? AsFoundAcceptableMax { get; set; }

        public decimal? AsLeftAcceptableMax { get; set; }

        public decimal? AsFoundAcceptableError { get; set; }

        public decimal? AsLeftAcceptableError { get; set; }

        public decimal? AsFoundAcceptableTur { get; set; }

        public decimal? AsLeftAcceptableTur { get; set; }

        public decimal? AsFoundAcceptableTar { get; set; }

        public decimal? AsLeftAcceptableTar { get; set; }

        public decimal? AsFoundAcceptableCv { get; set; }

        public decimal? AsLeftAcceptableCv { get; set; }

        public decimal? AsFoundSignificantOot { get; set; }

        public decimal? AsLeftSignificantOot { get; set; }

        public decimal? AsFoundAdjustmentThreshold { get; set; }

        public decimal? AsLeftAdjustmentThreshold { get; set; }

        /// <summary>
        /// Acclimation times are nullable ints, null when a side has no wait set.
        /// </summary>
        public int? AsFoundAcclimationTime { get; set; }

        public int? AsLeftAcclimationTime { get; set; }

        public string AsFoundMetadata { get; set; }

        public string AsLeftMetadata { get; set; }

        /// <summary>
        /// The As Found batch uses the As Found values; every other batch type uses the As Left ones.
        /// </summary>
        private static bool IsAsFound(MeasurementBatchType batchType)
        {
            // Exact equality, so every batch type other than AsFound reads the As Left values.
            return batchType == MeasurementBatchType.AsFound;
        }

        public int? GetPoints(MeasurementBatchType batchType)
        {
            // GetPoints(MeasurementBatchType.AsFound) returns AsFoundPoints; any other type
            // returns AsLeftPoints, which may be null.
            return IsAsFound(batchType) ? AsFoundPoints : AsLeftPoints;
        }

        public int GetReadings(MeasurementBatchType batchType)
        {
            // Not nullable: an As Left count never assigned comes back as 0 for every non-As Found
            // batch.
            return IsAsFound(batchType) ? AsFoundReadings : AsLeftReadings;
        }

        public MultipleChannelLogic GetChannelLogic(MeasurementBatchType batchType)
        {
            // An unassigned channel logic comes back as the enum's zero member.
            return IsAsFound(batchType) ? AsFoundChannelLogic : AsLeftChannelLogic;
        }

        public decimal? GetAcceptableMin(MeasurementBatchType batchType)
        {
            // E.g. AsFoundAcceptableMin 9.5 and AsLeftAcceptableMin null give 9.5 for AsFound and
            // null for any other type; neither side fills in for the other.
            return IsAsFound(batchType) ? AsFoundAcceptableMin : AsLeftAcceptableMin;
        }

        public decimal? GetAcceptableMax(MeasurementBatchType batchType)
        {
            // Same choice for the upper limit; min and max are picked separately, so one side may
            // have only one of them.
            return IsAsFound(batchType) ? AsFoundAcceptableMax : AsLeftAcceptableMax;
        }

        public decimal? GetAcceptableError(MeasurementBatchType batchType)
        {
            // Picks the acceptable error for the batch side, null when that side has none.
            return IsAsFound(batchType) ? AsFoundAcceptableError : AsLeftAcceptableError;
        }

        public decimal? GetAcceptableTur(MeasurementBatchType batchType)
        {
            // The ratio limits here and in the next two getters follow the same choice by batch
            // type.
            return IsAsFound(batchType) ? AsFoundAcceptableTur : AsLeftAcceptableTur;
        }

        public decimal? GetAcceptableTar(MeasurementBatchType batchType)
        {
            return IsAsFound(batchType) ? AsFoundAcceptableTar : AsLeftAcceptableTar;
        }

        public decimal? GetAcceptableCv(MeasurementBatchType batchType)
        {
            return IsAsFound(batchType) ? AsFoundAcceptableCv : AsLeftAcceptableCv;
        }

        public decimal? GetSignificantOot(MeasurementBatchType batchType)
        {
            // Null on the chosen side means no significant OOT limit, even if the other side has
            // one.
            return IsAsFound(batchType) ? AsFoundSignificantOot : AsLeftSignificantOot;
        }

        public decimal? GetAdjustmentThreshold(MeasurementBatchType batchType)
        {
            // Picks the adjustment threshold for the batch side, null when that side has none.
            return IsAsFound(batchType) ? AsFoundAdjustmentThreshold : AsLeftAdjustmentThreshold;
        }

        public int? GetAcclimationTime(MeasurementBatchType batchType)
        {
            // Null on the chosen side gives a batch with no acclimation wait from this setting.
            return IsAsFound(batchType) ? AsFoundAcclimationTime : AsLeftAcclimationTime;
        }

        public string GetMetadata(MeasurementBatchType batchType)
        {
            // Returns the raw metadata text of the chosen side, unparsed, null when that side was
            // not set.
            return IsAsFound(batchType) ? AsFoundMetadata : AsLeftMetadata;
        }
    }
}
