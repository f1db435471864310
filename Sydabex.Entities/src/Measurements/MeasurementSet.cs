/*
 * Configures one set of measurements in a measurement batch: tool type, technique, default
 * parameter, display and acceptance flags, decimal rules, and a conversion-plus-rounding group for
 * each derived value. It owns measurement points and custom measurement fields. Beyond plain data,
 * it builds a name|batch metadata string and composes deletion info through the base class. Two
 * reset methods clear the result and specification fields.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;
using System;
using System.Collections.Generic;

namespace Sydabex.Entities.Measurements
{
    public class MeasurementSet : BaseEntity, IDataVersion, ILogDeleted, ILocallyAdded, IUpdatedOnUtc
    {
        public string Color { get; set; }

        public string MeasurementName { get; set; }

        public bool IsAccredited { get; set; }

        public int? FileContainerId { get; set; }

        public string ExcelFormName { get; set; }

        /// <summary>
        /// It is used to store the technique.
        /// </summary>
        public int? TechniqueId { get; set; }

        public virtual Companies.Technique Technique { get; set; }

        public EnvironmentMask EnvironmentMask { get; set; }

        public EnvironmentMask EnvironmentMaskFluctuation { get; set; }

        public bool TrackEnvironmentConditionsSeparately { get; set; }

        /// <summary>
        /// A free stored string kept apart from GetMetadata, which never reads or writes it.
        /// </summary>
        public string Metadata { get; set; }

        /// <summary>
        /// It is used to store the tool type.
        /// </summary>
        public int ToolTypeId { get; set; }

        /// <summary>
        /// It is used to store the parameter.
        /// </summary>
        public int? DefaultParameterId { get; set; }

        public virtual Commons.ToolType ToolType { get; set; }

        /// <summary>
        /// Plain int; the entity does not keep it unique within the batch.
        /// </summary>
        public int DisplayOrder { get; set; }

        /// <summary>
        /// DecimalPlaces, DecimalPlacesLogic, DecimalPlacesValue and SignificantFigures are stored
        /// side by side, and no code here chooses between them.
        /// </summary>
        public int? DecimalPlaces { get; set; }

        public bool UseExpectedValue { get; set; }

        public bool UseBaseValue { get; set; }

        public bool SetExpectedValueFromTool { get; set; }

        public bool AllowManualPassFail { get; set; }

        /// <summary>
        /// It is used to enable or disable the primary tool.
        /// </summary>
        public bool IsPrimaryToolEnabled { get; set; }

        /// <summary>
        /// It is used to enable or disable the secondary tool.
        /// </summary>
        public bool IsSecondaryToolEnabled { get; set; }

        /// <summary>
        /// It is used to enable or disable the reagent.
        /// </summary>
        public bool IsReagentEnabled { get; set; }

        /// <summary>
        /// It is used to enable or disable the manual entry.
        /// </summary>
        public bool IsManualEntryProhibited { get; set; }

        public DecimalPlacesLogic DecimalPlacesLogic { get; set; }

        public string DecimalPlacesValue { get; set; }

        public int? SignificantFigures { get; set; }

        public bool DisplayAmbiguousPassFail { get; set; }

        public ReadingEntryLogic ReadingEntryLogic { get; set; }

        public ReadingEntryMath ReadingEntryMath { get; set; }

        public DoubleSubstitutionSequence DoubleSubstitutionSequence { get; set; }

        /// <summary>
        /// Reading, nominal, specification, mean, SD, CV, TOL, TAR and TUR each get the same group:
        /// a rule expression, rounding type, method, parameter and shift, matching ConversionRule.
        /// Unlike ConversionRule, the type and method are nullable here, so null means unset for
        /// that value.
        /// </summary>
        public string ReadingRuleExpression { get; set; }

        public RoundingType? ReadingRoundingType { get; set; }

        public RoundingMethod? ReadingRoundingMethod { get; set; }

        public string ReadingRoundingParameter { get; set; }

        public int? ReadingRoundingShift { get; set; }

        /// <summary>
        /// From nominal onward, each group also starts with a nullable ConversionLogic. The full
        /// six-field layout repeats down to TurRoundingShift, so adding a new value kind means
        /// adding all six fields.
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

        public GuardBandLogic? GuardBandLogic { get; set; }

        public bool DisplayMeasurementError { get; set; }

        public bool DisplaySelectedSpecification { get; set; }

        /// <summary>
        /// The acceptance limits here and below are nullable decimals, so null means no limit is
        /// stored. The entity never compares them; for example, AcceptableMin is not checked to be
        /// below AcceptableMax.
        /// </summary>
        public decimal? AcceptableError { get; set; }

        public decimal? SignificantOot { get; set; }

        public bool RequireAdjustment { get; set; }

        public decimal? AdjustmentThreshold { get; set; }

        /// <summary>
        /// Each Display flag and each InSpec flag is an independent boolean. Nothing here requires
        /// a value to be displayed before it counts toward pass/fail.
        /// </summary>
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

        public decimal? AcceptableCv { get; set; }

        public decimal? AcceptableMin { get; set; }

        public decimal? AcceptableMax { get; set; }

        public decimal? AcceptableTar { get; set; }

        public decimal? AcceptableTur { get; set; }

        public string MeasuredValueTitle { get; set; }

        public string ChannelTitle { get; set; }

        public string SubtitlesToReadings { get; set; }

        /// <summary>
        /// Both timestamps are non-nullable DateTime, so a row whose time was never set carries
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }

        public DateTime CreatedOnUtc { get; set; }

        public virtual ICollection<MeasurementPoint> MeasurementPoints { get; set; }

        public virtual Commons.Parameter DefaultParameter { get; set; }

        /// <summary>
        /// Determines the plain text used to describe what the Custom fields represent.
        /// </summary>
        public string CustomFieldsDescription { get; set; }

        public bool AllowCustomFieldPassFail { get; set; }

        /// <summary>
        /// This is the only field ResetMeasurementData touches, setting it back to NotSpecified.
        /// </summary>
        public CustomFieldResult CustomFieldResult { get; set; }

        public virtual ICollection<MeasurementField> MeasurementFields { get; set; }

        /// <summary>
        /// Required key of the owning batch; GetMetadata uses it as the second part of its string.
        /// </summary>
        public int MeasurementBatchId { get; set; }

        public virtual MeasurementBatch MeasurementBatch { get; set; }

        /// <summary>
        /// Builds "name|batchId" with string.Format. For example, name "Torque" with batch 42 gives
        /// "Torque|42", and a null name gives "|42" because Format writes null as empty.
        /// </summary>
        public string GetMetadata()
        {
            return string.Format("{0}|{1}", MeasurementName, MeasurementBatchId);
        }

        public int? AcclimationTime { get; set; }

        public Guid? SectionGuid { get; set; }

        /// <summary>
        /// The hysteresis flag, MeasurementPointOrder, MaxHysteresis and MinHysteresis are stored
        /// together. Nothing here checks that Min is below Max, or that the limits are set when the
        /// flag is on.
        /// </summary>
        public bool RepeatMeasurementAndCalculateHysteresis { get; set; }

        public MeasurementPointOrder MeasurementPointOrder { get; set; }
        public decimal? MaxHysteresis { get; set; }
        public decimal? MinHysteresis { get; set; }

        /// <summary>
        /// Passes the fixed label "MeasurementSet" to the base class's ComposeDeletionInfo and
        /// returns its result unchanged.
        /// </summary>
        public string GetDeleteInfo()
        {
            return ComposeDeletionInfo("MeasurementSet");
        }

        /// <summary>
        /// Clears only CustomFieldResult; measurement points, fields and every setting are left as
        /// they are.
        /// </summary>
        public void ResetMeasurementData()
        {
            CustomFieldResult = CustomFieldResult.NotSpecified;
        }

        /// <summary>
        /// Nulls the custom-fields description and the Technique and ToolType references.
        /// TechniqueId and ToolTypeId are not touched, so the keys keep their values after the
        /// call, and DefaultParameter is also kept.
        /// </summary>
        public void ResetSpecifications()
        {
            CustomFieldsDescription = null;
            Technique = null;
            ToolType = null;
        }

        /// <summary>
        /// Raw byte array; this entity never sets or compares it.
        /// </summary>
        public byte[] DataVersion { get; set; }

        public bool IsLocallyAdded { get; set; }
    }
}
