/*
 * Describes one measurement in a service group. It covers the tool type, technique and default
 * parameter it uses, and how points and readings are entered and counted. It also sets which
 * statistics (mean, min, max, SD, CV, range, delta, TAR, TUR, MU, CMC, tolerance) are shown or
 * checked against spec, along with guard band, multi-channel, environment, decimal-place,
 * acclimation and per-value conversion settings. Nothing in the class ties these properties
 * together; each is a plain settable property over BaseResponse.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Sync.Models.Responses.Levels
{
    public sealed class ServiceMeasurementResponse : BaseResponse
    {
        public int ServiceGroupId { get; set; }
        public int? TechniqueId { get; set; }
        /// <summary>
        /// Stored as given; nothing here inspects the mask.
        /// </summary>
        public ServiceParameterMask ParameterMask { get; set; }
        /// <summary>
        /// A plain int with no range check, and equal values are not rejected here.
        /// </summary>
        public int DisplayOrder { get; set; }
        public string BackgroundColor { get; set; }
        public string MeasurementName { get; set; }
        public string MeasurementPointsNames { get; set; }
        public bool RepeatMeasurementAndCalculateHysteresis { get; set; }
        public MeasurementPointOrder MeasurementPointOrder { get; set; }
        public bool IsAsFound { get; set; }
        public bool IsAsLeft { get; set; }
        /// <summary>
        /// Each VaryByServiceLevel flag stands alone, and setting one has no effect on the matching
        /// value properties in this class.
        /// </summary>
        public bool PointsVaryByServiceLevel { get; set; }
        public bool AdditionalPointsVaryByServiceLevel { get; set; }
        /// <summary>
        /// Null means no count was supplied, which is distinct from an explicit zero.
        /// </summary>
        public int? MeasurementPointCount { get; set; }
        public int ToolTypeId { get; set; }
        public int DefaultParameterId { get; set; }
        public bool ReadingsVaryByServiceLevel { get; set; }
        public bool MultiChannelOptionsVaryByServiceLevel { get; set; }
        public bool UseExpectedValue { get; set; }
        public bool UseBaseValue { get; set; }
        /// <summary>
        /// Nullable like MeasurementPointCount, so an absent count and zero stay distinguishable.
        /// </summary>
        public int? ReadingCount { get; set; }
        public bool DisplayPassFailSelector { get; set; }
        public MultipleChannelLogic MultiChannelLogic { get; set; }
        /// <summary>
        /// GuardBandLogic is held apart from UseGuardBand, and nothing here clears one when the
        /// other is off.
        /// </summary>
        public GuardBandLogic GuardBandLogic { get; set; }
        public bool UseGuardBand { get; set; }
        public bool IsPrimaryToolEnabled { get; set; }
        public bool IsSecondaryToolEnabled { get; set; }
        public bool IsReagentEnabled { get; set; }
        public bool IsManualEntryProhibited { get; set; }
        public bool DisplayMeasurementError { get; set; }
        public bool DisplaySelectedSpecification { get; set; }
        /// <summary>
        /// The Display flags and the InSpec flags below are separate booleans, so showing a
        /// statistic and checking it against spec are set independently.
        /// </summary>
        public bool DisplayMean { get; set; }
        public bool DisplayMax { get; set; }
        public bool DisplayMin { get; set; }
        public bool DisplayTar { get; set; }
        public bool DisplayCv { get; set; }
        public bool DisplaySd { get; set; }
        public bool DisplayRange { get; set; }
        public bool DisplayDelta { get; set; }
        public bool AcceptableErrorVariesByServiceLevel { get; set; }
        public bool AcceptableCvVariesByServiceLevel { get; set; }
        public bool CvInSpec { get; set; }
        public bool AcceptableTarVariesByServiceLevel { get; set; }
        public bool AcceptableTurVariesByServiceLevel { get; set; }
        public bool SdInSpec { get; set; }
        public bool RangeInSpec { get; set; }
        public bool DeltaInSpec { get; set; }
        public bool MeanInSpec { get; set; }
        public bool MinInSpec { get; set; }
        public bool MaxInSpec { get; set; }
        public bool DisplayTur { get; set; }
        public bool DisplayMu { get; set; }
        public bool DisplayCmc { get; set; }
        public bool DisplayTol { get; set; }
        public bool IsAccredited { get; set; }
        public bool DisplayAmbiguousPassFail { get; set; }
        public bool RequireAdjustment { get; set; }
        public bool AdjustmentThresholdVariesByServiceLevel { get; set; }
        public bool OotSignificanceByServiceLevel { get; set; }
        public bool AllowManualPassFail { get; set; }
        public string CustomFieldsDescription { get; set; }
        /// <summary>
        /// Both environment properties share the EnvironmentMask type, one for the conditions and
        /// one named for their fluctuation, and they are set independently.
        /// </summary>
        public EnvironmentMask EnvironmentMask { get; set; }
        public EnvironmentMask EnvironmentMaskFluctuation { get; set; }
        public bool TrackEnvironmentConditionsSeparately { get; set; }
        /// <summary>
        /// DecimalPlacesValue is a string beside this logic value, and SignificantFigures is a
        /// separate optional int; none of them is parsed or checked here.
        /// </summary>
        public DecimalPlacesLogic DecimalPlacesLogic { get; set; }
        public string DecimalPlacesValue { get; set; }

        public int? SignificantFigures { get; set; }


        /// <summary>
        /// Boolean about the points/categories.
        /// </summary>
        public bool PointsVaryByAttribute { get; set; }

        /// <summary>
        /// Tipo de atributo de la medicion
        /// </summary>
        public MeasurementPointAttributeType AttributeType { get; set; }

        /// <summary>
        /// Nombre del atributo de medicion
        /// </summary>
        public string AttributeName { get; set; }

        /// <summary>
        /// Optional, so null means no acclimation time was supplied; the units are not stated in
        /// this class.
        /// </summary>
        public int? AcclimationTime { get; set; }
        public bool AcclimationTimeVaryByServiceLevel { get; set; }
        public bool SetExpectedValueFromTool { get; set; }
        public ReadingEntryLogic ReadingEntryLogic { get; set; }
        public ReadingEntryMath ReadingEntryMath { get; set; }
        public DoubleSubstitutionSequence DoubleSubstitutionSequence { get; set; }
        /// <summary>
        /// This rule id has no matching logic property, unlike the conversion pairs that follow.
        /// </summary>
        public int? ReadingConversionRuleId { get; set; }
        /// <summary>
        /// From here on, each ConversionLogic? is followed by an int? rule id for the same value;
        /// both are nullable, and nothing links or validates the pair.
        /// </summary>
        public ConversionLogic? NominalConversionLogic { get; set; }
        public int? NominalConversionRuleId { get; set; }
        public ConversionLogic? SpecificationConversionLogic { get; set; }
        public int? SpecificationConversionRuleId { get; set; }
        public ConversionLogic? MeanValueConversionLogic { get; set; }
        public int? MeanValueConversionRuleId { get; set; }
        public ConversionLogic? SdValueConversionLogic { get; set; }
        public int? SdValueConversionRuleId { get; set; }
        public ConversionLogic? CvValueConversionLogic { get; set; }
        public int? CvValueConversionRuleId { get; set; }
        public ConversionLogic? TolConversionLogic { get; set; }
        public int? TolConversionRuleId { get; set; }
        public ConversionLogic? TarConversionLogic { get; set; }
        public int? TarConversionRuleId { get; set; }
        public ConversionLogic? TurConversionLogic { get; set; }
        public int? TurConversionRuleId { get; set; }
        public string MeasuredValueTitle { get; set; }
        public string ChannelTitle { get; set; }
        /// <summary>
        /// A single string; any list format inside it is not parsed here.
        /// </summary>
        public string SubtitlesToReadings { get; set; }
        public bool IsMetConnectionEnabled { get; set; }
    }
}
