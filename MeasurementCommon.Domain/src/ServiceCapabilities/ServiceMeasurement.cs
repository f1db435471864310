using System;
using MeasurementCommon.Domain.Models.Companies;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Domain.Models.ServiceCapabilities
{
    /// <summary>
    /// Configuration for one measurement within a service group. It controls point and reading
    /// counts, multi-channel handling, tools, guard banding, rounding, unit conversions, which
    /// statistics are shown, and which of them must be in spec.
    /// </summary>
    public class ServiceMeasurement : BaseMeasurementCommonEntity<int>, ICreatedOnUtc, IUpdatedOnUtc, ILogMetadata, IDisplayOrder
    {
        #region Required

        public int ServiceGroupId { get; set; }
        /// <summary>0=Reading Only, 1=Error+Reading, 2=Error+Range, 3=Tolerance+Reading, 4=Pass/Fail</summary>
        public ServiceParameterMask ParameterMask { get; set; }
        /// <summary>
        /// Specifies the display order. Root level order starts at 0, increments by 1. Child elements get 100x of parent, parent elements get same as first child element.
        /// </summary>
        public int DisplayOrder { get; set; }

        /// <summary>
        /// Date and time of when the entity was inserted. UTC.
        /// </summary>
        public DateTime CreatedOnUtc { get; set; }

        /// <summary>
        /// Date and time of last entity modification. UTC.
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }

        /// <summary>
        /// Metadata for the entity. A summary of some fields useful when querying for log data.
        /// </summary>
        public string GetMetadata()
        {
            // Log summary as "name|group". A null MeasurementName gives an empty first segment,
            // for example "|7".
            return $"{MeasurementName}|{ServiceGroupId}";
        }

        #endregion // Required

        #region General

        /// <summary>Specifies the display HTML colour.</summary>
        public string BackgroundColor { get; set; }
        public string MeasurementName { get; set; }

        /// <summary>Is this a found measurement?</summary>
        public bool IsAsFound { get; set; }

        /// <summary>Is this a left measurement?</summary>
        public bool IsAsLeft { get; set; }
        /// <summary>
        /// Tool type and default parameter are plain ids here; no navigation property is declared
        /// for them.
        /// </summary>
        public int ToolTypeId { get; set; }
        public int DefaultParameterId { get; set; }

        /// <summary>
        /// The reference to the technique used to get the measurement point
        /// result.
        /// 
        /// This can either be Aged or Unaged.
        /// </summary>
        public int? TechniqueId { get; set; }
        /// <summary>
        /// The measurement point technique.
        /// </summary>
        public Technique Technique { get; set; }
        /// <summary>Measured value title</summary>
        public string MeasuredValueTitle { get; set; }
        /// <summary>Use expected value</summary>
        public bool UseExpectedValue { get; set; }
        /// <summary>
        /// Paired with UseExpectedValue: when both are set, the expected value comes from the tool
        /// rather than being typed in.
        /// </summary>
        public bool SetExpectedValueFromTool { get; set; }
        /// <summary>Should the expected values be copied to the corresponding errors?</summary>
        public bool UseBaseValue { get; set; }

        #endregion // General

        #region Measurement Points

        /// <summary>
        /// Nullable, so null means no fixed point count is configured. The "VaryByServiceLevel"
        /// flags below mark values that are resolved per service level rather than taken from here.
        /// </summary>
        public int? MeasurementPointCount { get; set; }
        public bool PointsVaryByServiceLevel { get; set; }
        public bool AdditionalPointsVaryByServiceLevel { get; set; }
        /// <summary>
        /// When set, AttributeType and AttributeName say which attribute drives the points.
        /// </summary>
        public bool PointsVaryByAttribute { get; set; }
        public MeasurementPointAttributeType AttributeType { get; set; }
        public string AttributeName { get; set; }
        /// <summary>
        /// Point names stored as a single string; any splitting is done by the reader of this
        /// value.
        /// </summary>
        public string MeasurementPointsNames { get; set; }
        /// <summary>
        /// Repeats the point sequence so that hysteresis can be calculated; the result lands in
        /// Measurement.Hysteresis.
        /// </summary>
        public bool RepeatMeasurementAndCalculateHysteresis { get; set; }
        public MeasurementPointOrder MeasurementPointOrder { get; set; }

        #endregion // Measurement Points

        #region Readings

        /// <summary>
        /// Null means no fixed reading count; per service level when ReadingsVaryByServiceLevel is
        /// set.
        /// </summary>
        public int? ReadingCount { get; set; }
        public bool ReadingsVaryByServiceLevel { get; set; }

        #endregion // Readings

        #region Multiple Channels

        /// <summary>
        /// How the resulting measurements will be handled - require all to pass, mean, display all or use one of the measurements.
        /// </summary>
        public MultipleChannelLogic MultiChannelLogic { get; set; }
        /// <summary>
        /// When set, MultiChannelLogic and the channel options are taken from the service level
        /// instead of this entity.
        /// </summary>
        public bool MultiChannelOptionsVaryByServiceLevel { get; set; }
        /// <summary>
        /// The generic title for the measured data.
        /// </summary>
        public string ChannelTitle { get; set; }
        /// <summary>
        /// What to display instead of the multi-channel number as a subtitle to the measurement reading set.
        /// If specified then those units can be used when setting up all following options.
        /// </summary>
        public string SubtitlesToReadings { get; set; }

        #endregion // Multiple Channels

        #region Tools

        /// <summary>
        /// Whether a reading is to be taken using the primary tool.
        /// </summary>
        public bool IsPrimaryToolEnabled { get; set; }
        /// <summary>
        /// Whether a reading is to be taken using the secondary tool.
        /// </summary>
        public bool IsSecondaryToolEnabled { get; set; }
        /// <summary>
        /// Readings must then come from an enabled primary or secondary tool rather than typed
        /// entry.
        /// </summary>
        public bool IsManualEntryProhibited { get; set; }

        /// <summary>True if we send as found/left data to a met cal interface</summary>
        public bool IsMetConnectionEnabled { get; set; }

        #endregion // Tools

        #region Guard Banding

        /// <summary>
        /// Which guard banding calculator to use.
        /// </summary>
        public GuardBandLogic GuardBandLogic { get; set; }
        /// <summary>
        /// Whether to use a guard band.
        /// </summary>
        public bool UseGuardBand { get; set; }

        #endregion // Guard Banding

        #region Technician Entry & Equipment Settings

        /// <summary>Is there reagent entry enabled</summary>
        public bool IsReagentEnabled { get; set; }

        #endregion // Technician Entry & Equipment Settings

        #region Decimal Places

        /// <summary>
        /// Rounding mode for displayed values. DecimalPlacesValue is kept as text, and
        /// SignificantFigures applies when the mode uses figures instead of places.
        /// </summary>
        public DecimalPlacesLogic DecimalPlacesLogic { get; set; }
        public string DecimalPlacesValue { get; set; }
        public int? SignificantFigures { get; set; }

        #endregion // Decimal Places

        #region Calculations

        /// <summary>How the reading entry should be handled</summary>
        public ReadingEntryLogic ReadingEntryLogic { get; set; }
        /// <summary>Whether to add the error to the nominal or subtract it</summary>
        public ReadingEntryMath ReadingEntryMath { get; set; }
        /// <summary>The order in which to substitute the UUT and nominal on the LDX</summary>
        public DoubleSubstitutionSequence DoubleSubstitutionSequence { get; set; }
        /// <summary>
        /// Each value kind has a matching conversion logic and rule id pair. A null logic leaves
        /// that value unconverted by this configuration, and the rule id is only meaningful
        /// alongside its logic.
        /// </summary>
        public int? ReadingConversionRuleId { get; set; }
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
        /// <summary>
        /// Display flags only choose what is shown; the matching "InSpec" flags under Analysis
        /// decide what counts toward pass or fail.
        /// </summary>
        public bool DisplayMeasurementError { get; set; }
        public bool DisplaySelectedSpecification { get; set; }
        public bool DisplayMean { get; set; }
        public bool DisplayMax { get; set; }
        public bool DisplayMin { get; set; }
        public bool DisplayTar { get; set; }
        public bool DisplayCv { get; set; }
        public bool DisplaySd { get; set; }
        #endregion // Calculations

        #region Analysis

        /// <summary>
        /// The "VariesByServiceLevel" flags say the acceptance limit is resolved per service level.
        /// The "InSpec" flags make that statistic part of the pass/fail decision.
        /// </summary>
        public bool AcceptableErrorVariesByServiceLevel { get; set; }
        public bool AcceptableCvVariesByServiceLevel { get; set; }
        public bool CvInSpec { get; set; }
        public bool AcceptableTarVariesByServiceLevel { get; set; }
        public bool AcceptableTurVariesByServiceLevel { get; set; }
        public bool SdInSpec { get; set; }
        public bool MeanInSpec { get; set; }
        public bool MaxInSpec { get; set; }
        public bool MinInSpec { get; set; }
        public bool DisplayTur { get; set; }
        public bool DisplayMu { get; set; }
        public bool DisplayCmc { get; set; }
        public bool DisplayTol { get; set; }
        public bool DisplayRange { get; set; }
        public bool DisplayDelta { get; set; }
        public bool RangeInSpec { get; set; }
        public bool DeltaInSpec { get; set; }
        public bool IsAccredited { get; set; }
        public bool DisplayAmbiguousPassFail { get; set; }
        /// <summary>
        /// RequireAdjustment works with AdjustmentThresholdVariesByServiceLevel to decide when
        /// adjustment is needed.
        /// </summary>
        public bool RequireAdjustment { get; set; }
        public bool AdjustmentThresholdVariesByServiceLevel { get; set; }
        public bool OotSignificanceByServiceLevel { get; set; }
        /// <summary>
        /// Lets a technician set the result by hand. DisplayPassFailSelector controls whether the
        /// selector is shown.
        /// </summary>
        public bool AllowManualPassFail { get; set; }

        #endregion // Analysis

        #region Other

        /// <summary>
        /// The name for the template file for the custom fields.
        /// </summary>
        public string CustomFieldsDescription { get; set; }
        public bool DisplayPassFailSelector { get; set; }

        /// <summary>
        /// The name of the Excel form to use with this measurement point.
        /// </summary>
        public string ExcelFormName { get; set; }

        #endregion // Other

        #region Environment

        /// <summary>
        /// Bit mask of the environment conditions to record; the second mask selects those whose
        /// fluctuation is tracked.
        /// </summary>
        public EnvironmentMask EnvironmentMask { get; set; }
        public EnvironmentMask EnvironmentMaskFluctuation { get; set; }
        public bool TrackEnvironmentConditionsSeparately { get; set; }
        /// <summary>
        /// The time to wait to allow something to acclimate.
        /// </summary>
        public int? AcclimationTime { get; set; }
        /// <summary>
        /// When set, the acclimation time comes from the service level; AcclimationTime is in
        /// whatever unit its consumer applies.
        /// </summary>
        public bool AcclimationTimeVaryByServiceLevel { get; set; }
        #endregion // Environment
    }
}
