/*
 * Carries the configuration of one measurement set: display switches, acceptance limits,
 * per-statistic conversion and rounding choices, acclimation inputs, and its measurement points
 * and fields. Its plain auto-properties raise no change events when set, so anything bound to them
 * is not told of later changes. The acceptance methods turn the stored limits and flags into
 * yes/no answers and mask the CV, SD, range and delta checks whenever
 * RepeatMeasurementAndCalculateHysteresis is true. DisplayResolution and IsNotAcclimated are
 * computed on every read, while MetadataView parses Metadata once and caches the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Utils;
using Sydabex.Mobile.DataModels;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    public class MeasurementSetDataModel : BaseDataModel
    {
        public int Id { get; set; }

        public string Color { get; set; }

        public bool AllowManualPassFail { get; set; }

        public bool UseExpectedValue { get; set; }

        public bool UseBaseValue { get; set; }

        public GuardBandLogic? GuardBandLogic { get; set; }

        public ReadingEntryLogic ReadingEntryLogic { get; set; }

        public ReadingEntryMath ReadingEntryMath { get; set; }

        public DoubleSubstitutionSequence DoubleSubstitutionSequence { get; set; }

        public RoundingType? ReadingRoundingType { get; set; }

        public bool IsPrimaryToolEnabled { get; set; }

        public bool IsSecondaryToolEnabled { get; set; }

        public bool IsReagentEnabled { get; set; }

        public bool IsManualEntryProhibited { get; set; }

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
        /// Recomputed from MeasurementPoints on every read: it is true as soon as any point has a
        /// Resolution and false for an empty list. MeasurementPoints must be assigned first, since
        /// Enumerable.Any throws ArgumentNullException on null.
        /// </summary>
        public bool DisplayResolution { get => MeasurementPoints.Any(item => item.Resolution.HasValue); }

        public bool RangeInSpec { get; set; }

        public bool DeltaInSpec { get; set; }

        public bool IsAccredited { get; set; }

        public bool MeanInSpec { get; set; }

        public bool CvInSpec { get; set; }

        public bool SdInSpec { get; set; }

        public bool IsAmbiguousPassFailEnabled { get; set; }

        public bool RequireAdjustment { get; set; }

        public decimal? AdjustmentThreshold { get; set; }

        public decimal? AcceptableError { get; set; }

        public decimal? AcceptableCv { get; set; }

        public decimal? SignificantOot { get; set; }

        public decimal? AcceptableTur { get; set; }

        public decimal? AcceptableTar { get; set; }

        public decimal? AcceptableMin { get; set; }

        public decimal? AcceptableMax { get; set; }

        public int? TechniqueId { get; set; }

        public string MeasuredValueTitle { get; set; }

        public string ChannelTitle { get; set; }

        /// <summary>
        /// Builds a composite format string, not a finished label: with ChannelTitle "Channel" it
        /// returns "Channel {0}", which string.Format(..., 3) turns into "Channel 3". A null
        /// ChannelTitle concatenates as empty, giving " {0}".
        /// </summary>
        public string CustomChannelNumber
        {
            get { return "" + ChannelTitle + " {0}"; }
        }

        public string SubtitlesToReadings { get; set; }

        public int ToolTypeId { get; set; }

        public string MeasurementName { get; set; }

        public string CustomFieldsDescription { get; set; }

        public bool AllowCustomFieldPassFail { get; set; }

        public CustomFieldResult CustomFieldResult { get; set; }

        public int? DecimalPlaces { get; set; }

        public DecimalPlacesLogic DecimalPlacesLogic { get; set; }

        public int? SignificantFigures { get; set; }

        public EnvironmentMask EnvironmentMask { get; set; }

        public string ExcelFormName { get; set; }

        public int? FileContainerId { get; set; }

        public IList<MeasurementPointModel> MeasurementPoints { get; set; }

        public IList<MeasurementFieldModel> MeasurementFields { get; set; }

        public int? AcclimationTime { get; set; }

        public DateTime? ReceivedOn { get; set; }

        public bool RepeatMeasurementAndCalculateHysteresis { get; set; }

        public MeasurementPointOrder MeasurementPointOrder { get; set; }

        public DateTime ClientLocalTime { get; set; }

        /// <summary>
        /// Passes seventeen set-level values to the shared util in a fixed positional order. Many
        /// neighbouring arguments share a type (bool, decimal?), so reordering either side still
        /// compiles but silently mixes up criteria.
        /// </summary>
        public bool IsAcceptanceCriteriaConfigured()
        {
            return MeasurementUtil.IsAcceptanceCriteriaConfigured(
                AllowManualPassFail, 
                MeanInSpec, 
                CvInSpec, 
                SdInSpec, 
                RangeInSpec, 
                DeltaInSpec, 
                IsAmbiguousPassFailEnabled, 
                AcceptableCv, 
                AcceptableMin, 
                AcceptableMax, 
                AcceptableTar, 
                AcceptableTur, 
                AcceptableError, 
                SignificantOot, 
                GuardBandLogic, 
                AdjustmentThreshold, 
                RepeatMeasurementAndCalculateHysteresis
            );
        }

        /// <summary>
        /// This check and the Min, Error, Tar, Tur and Adjustment checks only test that a limit is
        /// present, and they apply even when hysteresis is being calculated.
        /// </summary>
        public bool IsAcceptanceCriteriaOfAcceptableMax()
        {
            return AcceptableMax != null;
        }

        public bool IsAcceptanceCriteriaOfAcceptableMin()
        {
            return AcceptableMin != null;
        }

        /// <summary>
        /// Checks the AcceptableCv limit value; the similarly named method below, which differs
        /// only in letter case, checks the CvInSpec flag instead.
        /// </summary>
        public bool IsAcceptanceCriteriaOfAcceptableCv()
        {
            return RepeatMeasurementAndCalculateHysteresis == false && AcceptableCv != null;
        }

        public bool IsAcceptanceCriteriaOfAcceptableError()
        {
            return AcceptableError != null;
        }

        public bool IsAcceptanceCriteriaOfAcceptableTar()
        {
            return AcceptableTar != null;
        }

        public bool IsAcceptanceCriteriaOfAcceptableTur()
        {
            return AcceptableTur != null;
        }

        public bool IsAcceptanceCriteriaOfAcceptableMean()
        {
            // Unlike the CV, SD, range and delta checks, the mean check ignores the hysteresis
            // setting.
            return MeanInSpec == true;
        }

        public bool IsAcceptanceCriteriaOfAcceptableCV()
        {
            // Checks the CvInSpec flag; when RepeatMeasurementAndCalculateHysteresis is true this
            // returns false whatever the flag says, as do the SD, range and delta checks that
            // follow.
            return RepeatMeasurementAndCalculateHysteresis == false && CvInSpec == true;
        }

        public bool IsAcceptanceCriteriaOfAcceptableSd()
        {
            return RepeatMeasurementAndCalculateHysteresis == false && SdInSpec == true;
        }

        public bool IsAcceptanceCriteriaOfAcceptableRange()
        {
            return RepeatMeasurementAndCalculateHysteresis == false && RangeInSpec == true;
        }

        public bool IsAcceptanceCriteriaOfAcceptableAdjustment()
        {
            return AdjustmentThreshold != null;
        }

        public bool IsAcceptanceCriteriaOfAcceptableDelta()
        {
            return RepeatMeasurementAndCalculateHysteresis == false && DeltaInSpec == true;
        }

        /// <summary>
        /// Recomputed on each read as the inverse of MeasurementInterfaceUtil.IsAcclimated over
        /// ReceivedOn, AcclimationTime and ClientLocalTime. ClientLocalTime must be set before
        /// reading, because an unset value is DateTime.MinValue.
        /// </summary>
        public bool IsNotAcclimated
        {
            get
            {
                return !MeasurementInterfaceUtil.IsAcclimated(ReceivedOn, AcclimationTime, ClientLocalTime);
            }
        }

        /// <summary>
        /// Each statistic has its own nullable pair of conversion logic and rounding type; null
        /// leaves that choice unset, and no default is picked here.
        /// </summary>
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

        public bool TrackEnvironmentConditionsSeparately { get; set; }

        public string Metadata { get; set; }

        /// <summary>
        /// Cache for MetadataView; it is filled on the first read that produces a non-null object
        /// and is never cleared, so once it holds a value, later changes to Metadata are not
        /// reflected.
        /// </summary>
        private MeasurementSetMetadataView _metaDataView;

        public MeasurementSetMetadataView MetadataView
        {
            get
            {
                // The ?? operator deserializes only while the cache is null; if deserialization
                // yields null, the next read parses again. Malformed JSON makes Json.NET throw
                // from this getter without caching anything.
                return _metaDataView ??
                       (_metaDataView =
                            JsonConvert.DeserializeObject<MeasurementSetMetadataView>(Metadata.Coalesce(string.Empty)));
            }
        }
    }
}
