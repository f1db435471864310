/*
 * Carries one measurement set's configuration as plain settable properties: display switches,
 * acceptance limits, conversion and rounding choices per computed value, tool and reagent
 * switches, acclimation inputs, and the set's points and custom fields. The only logic is
 * DisplayResolution, which is computed from MeasurementPoints on every read, so it follows changes
 * to the list and is never stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// One measurement set of a batch with its settings, its points and its custom fields, as the measurement form loads it.
    /// </summary>
    public class MeasurementSetModel
    {
        public int Id { get; set; }
        public int? FileContainerId { get; set; }
        public string ExcelFormName { get; set; }
        public EnvironmentMask EnvironmentMask { get; set; }
        /// <summary>
        /// DecimalPlaces and SignificantFigures are nullable, while DecimalPlacesLogic is a plain
        /// enum that reads as its zero value when never set.
        /// </summary>
        public int? DecimalPlaces { get; set; }
        public DecimalPlacesLogic DecimalPlacesLogic { get; set; }
        public int? SignificantFigures { get; set; }
        public string MeasurementName { get; set; }
        public string Color { get; set; }
        public bool IsAccredited { get; set; }
        public bool AllowManualPassFail { get; set; }
        public bool UseExpectedValue { get; set; }
        public bool UseBaseValue { get; set; }
        public string CustomFieldsDescription { get; set; }
        public bool AllowCustomFieldPassFail { get; set; }
        public CustomFieldResult CustomFieldResult { get; set; }
        /// <summary>
        /// GuardBandLogic may be null; ReadingEntryLogic, ReadingEntryMath and
        /// DoubleSubstitutionSequence are non-nullable and always hold some enum value.
        /// </summary>
        public GuardBandLogic? GuardBandLogic { get; set; }
        public ReadingEntryLogic ReadingEntryLogic { get; set; }
        public ReadingEntryMath ReadingEntryMath { get; set; }
        public DoubleSubstitutionSequence DoubleSubstitutionSequence { get; set; }
        /// <summary>
        /// From here to TurRoundingType, each computed value (nominal, specification, mean, Sd, Cv,
        /// Tol, Tar, Tur) has a nullable ConversionLogic and RoundingType pair, while readings have
        /// only a rounding type.
        /// </summary>
        public RoundingType? ReadingRoundingType { get; set; }
        public ConversionLogic? NominalConversionLogic { get; set; }
        public RoundingType? NominalRoundingType { get; set; }
        public ConversionLogic? SpecificationConversionLogic { get; set; }
        public RoundingType? SpecificationRoundingType { get; set; }
        public ConversionLogic? MeanConversionLogic { get; set; }
        public RoundingType? MeanValueRoundingType { get; set; }
        public ConversionLogic? SdValueConversionLogic { get; set; }
        public RoundingType? SdValueRoundingType { get; set; }
        public ConversionLogic? CvValueConversionLogic { get; set; }
        public RoundingType? CvValueRoundingType { get; set; }
        public ConversionLogic? TolConversionLogic { get; set; }
        public RoundingType? TolRoundingType { get; set; }
        public ConversionLogic? TarConversionLogic { get; set; }
        public RoundingType? TarRoundingType { get; set; }
        public ConversionLogic? TurConversionLogic { get; set; }
        public RoundingType? TurRoundingType { get; set; }
        public decimal? AdjustmentThreshold { get; set; }
        public bool RequireAdjustment { get; set; }
        public bool IsManualEntryProhibited { get; set; }
        public bool IsPrimaryToolEnabled { get; set; }
        public bool IsSecondaryToolEnabled { get; set; }
        public bool IsReagentEnabled { get; set; }
        /// <summary>
        /// The Display flags are independent stored switches; DisplayResolution at the end is the
        /// one display value derived from the data.
        /// </summary>
        public bool DisplayMeasurementError { get; set; }
        public bool DisplaySelectedSpecification { get; set; }
        public bool DisplayMean { get; set; }
        public bool DisplayMin { get; set; }
        public bool DisplayMax { get; set; }
        public bool DisplayCv { get; set; }
        public bool DisplaySd { get; set; }
        public bool DisplayTar { get; set; }
        public bool DisplayTur { get; set; }
        public bool DisplayMu { get; set; }
        public bool DisplayCmc { get; set; }
        public bool DisplayTol { get; set; }
        public bool DisplayRange { get; set; }
        public bool DisplayDelta { get; set; }
        /// <summary>
        /// Each acceptance limit is a nullable decimal, so any of them can be left empty
        /// independently of the others.
        /// </summary>
        public decimal? AcceptableError { get; set; }
        public decimal? AcceptableCv { get; set; }
        public decimal? SignificantOot { get; set; }
        public decimal? AcceptableTur { get; set; }
        public decimal? AcceptableTar { get; set; }
        public decimal? AcceptableMin { get; set; }
        public decimal? AcceptableMax { get; set; }
        /// <summary>
        /// MeasurementSetOverlayModel describes an earlier run with the same MeasurementName and
        /// ToolTypeId pair; TechniqueId, by contrast, is optional.
        /// </summary>
        public int ToolTypeId { get; set; }
        public int? TechniqueId { get; set; }
        public string MeasuredValueTitle { get; set; }
        public string ChannelTitle { get; set; }
        public string SubtitlesToReadings { get; set; }
        public bool IsAmbiguousPassFailEnabled { get; set; }
        /// <summary>
        /// These in-spec flags are stored values; nothing in this class recomputes them from
        /// readings or limits.
        /// </summary>
        public bool MeanInSpec { get; set; }
        public bool CvInSpec { get; set; }
        public bool SdInSpec { get; set; }
        public bool DeltaInSpec { get; set; }
        public bool RangeInSpec { get; set; }
        /// <summary>
        /// AcclimationTime and ReceivedOn may be null here, while MeasurementSetAcclimationView
        /// holds both as non-nullable values and uses them with a ClientLocalTime to work out
        /// IsAcclimated.
        /// </summary>
        public int? AcclimationTime { get; set; }
        public DateTime? ReceivedOn { get; set; }
        public bool RepeatMeasurementAndCalculateHysteresis { get; set; }
        public MeasurementPointOrder MeasurementPointOrder { get; set; }
        public bool TrackEnvironmentConditionsSeparately { get; set; }
        public string Metadata { get; set; }
        public DateTime ClientLocalTime { get; set; }
        /// <summary>
        /// May be null; DisplayResolution then returns false instead of throwing, as it does for an
        /// empty list or when no point has a Resolution.
        /// </summary>
        public List<MeasurementPointModel> MeasurementPoints { get; set; }
        public List<MeasurementFieldModel> MeasurementFields { get; set; }

        /// <summary>
        /// The resolution column is shown when any point has a resolution.
        /// </summary>
        public bool DisplayResolution => MeasurementPoints != null && MeasurementPoints.Any(item => item.Resolution.HasValue);
    }
}
