/*
 * Holds the settings of one measurement set within a measurement batch, with its points and custom
 * fields as child collections. Most settings have the same names as on ServiceMeasurement. Where
 * ServiceMeasurement keeps a conversion rule id for each target (reading, nominal, specification,
 * mean, SD, CV, TOL, TAR, TUR), this class keeps the rule's expression, rounding type, method,
 * parameter and shift, the same fields a ConversionRule has. Where ServiceMeasurement keeps flags
 * saying a value varies by service level, this class holds the nullable values themselves, such as
 * AcceptableError, AcceptableTar and AdjustmentThreshold.
 */
using System;
using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Measurements
{
    public class MeasurementSet : BaseEntity, IDataVersion, ILogDeleted, ILocallyAdded
    {
        #region Model Properties
        public string Color { get; set; }
        public string MeasurementName { get; set; }
        public bool IsAccredited { get; set; }
        /// <summary>
        /// Nullable, so a set need not reference a file container.
        /// </summary>
        public int? FileContainerId { get; set; }
        public int? TechniqueId { get; set; }
        public EnvironmentMask EnvironmentMask { get; set; }
        public EnvironmentMask EnvironmentMaskFluctuation { get; set; }
        public bool TrackEnvironmentConditionsSeparately { get; set; }
        public string Metadata { get; set; }
        public int ToolTypeId { get; set; }
        /// <summary>
        /// Nullable here, although ServiceMeasurement.DefaultParameterId is a required int, so a
        /// set can exist without a default parameter.
        /// </summary>
        public int? DefaultParameterId { get; set; }
        public int DisplayOrder { get; set; }
        /// <summary>
        /// Kept alongside the DecimalPlacesLogic enum and the string DecimalPlacesValue below; they
        /// are three separate fields, and nothing in this class keeps them consistent.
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
        public DecimalPlacesLogic DecimalPlacesLogic { get; set; }
        public string DecimalPlacesValue { get; set; }
        public int? SignificantFigures { get; set; }
        /// <summary>
        /// Non-nullable, so every set names a batch; if it is never assigned, it is 0.
        /// </summary>
        public int MeasurementBatchId { get; set; }
        /// <summary>
        /// Nullable, so null means no section Guid is recorded for the set.
        /// </summary>
        public Guid? SectionGuid { get; set; }
        public bool RepeatMeasurementAndCalculateHysteresis { get; set; }
        public MeasurementPointOrder MeasurementPointOrder { get; set; }
        /// <summary>
        /// Both hysteresis bounds are nullable decimals, so they can stay null when
        /// RepeatMeasurementAndCalculateHysteresis is false.
        /// </summary>
        public decimal? MaxHysteresis { get; set; }
        public decimal? MinHysteresis { get; set; }
        public bool DisplayAmbiguousPassFail { get; set; }
        public ReadingEntryLogic ReadingEntryLogic { get; set; }
        public ReadingEntryMath ReadingEntryMath { get; set; }
        /// <summary>
        /// The reading group has no ConversionLogic field, unlike the groups below, so only the
        /// expression and rounding settings describe the reading conversion.
        /// </summary>
        public string ReadingRuleExpression { get; set; }
        /// <summary>
        /// Rounding type and method are nullable here, although ConversionRule declares them
        /// non-nullable, so a group can carry no rounding values at all.
        /// </summary>
        public RoundingType? ReadingRoundingType { get; set; }
        public RoundingMethod? ReadingRoundingMethod { get; set; }
        public string ReadingRoundingParameter { get; set; }
        public int? ReadingRoundingShift { get; set; }
        /// <summary>
        /// Each group from here to TurRoundingShift repeats the same six fields: logic, expression,
        /// rounding type, method, parameter and shift. A new conversion target should follow the
        /// same pattern.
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
        /// Nullable here, although ServiceMeasurement.GuardBandLogic is not; ServiceMeasurement's
        /// UseGuardBand flag has no counterpart in this class.
        /// </summary>
        public GuardBandLogic? GuardBandLogic { get; set; }
        public bool DisplayMeasurementError { get; set; }
        public bool DisplaySelectedSpecification { get; set; }
        /// <summary>
        /// Holds the acceptable error value itself, where ServiceMeasurement only has
        /// AcceptableErrorVariesByServiceLevel; null leaves it unset.
        /// </summary>
        public decimal? AcceptableError { get; set; }
        /// <summary>
        /// Like AcceptableError, SignificantOot and AdjustmentThreshold are nullable decimals in
        /// place of ServiceMeasurement's by-service-level flags, OotSignificanceByServiceLevel and
        /// AdjustmentThresholdVariesByServiceLevel.
        /// </summary>
        public decimal? SignificantOot { get; set; }
        public bool RequireAdjustment { get; set; }
        public decimal? AdjustmentThreshold { get; set; }
        public bool DisplayMean { get; set; }
        /// <summary>
        /// The InSpec booleans are separate from the Display booleans, so a statistic can be
        /// checked without being shown, or shown without being checked. Unlike ServiceMeasurement,
        /// this class has no MaxInSpec or MinInSpec.
        /// </summary>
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
        /// The acceptable limits for CV, min, max, TAR and TUR are nullable decimals; null leaves
        /// that limit unset.
        /// </summary>
        public decimal? AcceptableCv { get; set; }
        public decimal? AcceptableMin { get; set; }
        public decimal? AcceptableMax { get; set; }
        public decimal? AcceptableTar { get; set; }
        public decimal? AcceptableTur { get; set; }
        public string MeasuredValueTitle { get; set; }
        public string ChannelTitle { get; set; }
        public string SubtitlesToReadings { get; set; }
        /// <summary>
        /// Non-nullable, so an unassigned value is DateTime.MinValue; the Utc suffix names the
        /// expected kind, which the DateTime type itself does not enforce.
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        #endregion

        #region Navigation Properties
        /// <summary>
        /// Has no initializer, so it is null until it is set or loaded.
        /// </summary>
        public virtual ICollection<MeasurementPoint> MeasurementPoints { get; set; }
        public string CustomFieldsDescription { get; set; }
        public bool AllowCustomFieldPassFail { get; set; }
        public CustomFieldResult CustomFieldResult { get; set; }
        public int? AcclimationTime { get; set; }
        public virtual ICollection<MeasurementField> MeasurementFields { get; set; }
        /// <summary>
        /// Navigation for MeasurementBatchId above; both can be set independently, and nothing in
        /// this class keeps them in step.
        /// </summary>
        public virtual MeasurementBatch MeasurementBatch { get; set; }
        public string GetDeleteInfo()
        {
            // The label is a string literal, so renaming the class does not change what is passed
            // to ComposeDeletionInfo.
            return ComposeDeletionInfo("MeasurementSet");
        }
        /// <summary>
        /// Byte array for IDataVersion; it has no initializer and is null until assigned.
        /// </summary>
        public byte[] DataVersion { get; set; }
        public bool IsLocallyAdded { get; set; }
        public DoubleSubstitutionSequence DoubleSubstitutionSequence { get; set; }
        #endregion
    }
}
