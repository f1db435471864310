/*
 * Carries one flat row of setup data with no behaviour: every member is a settable auto-property
 * left at its type default until filled. The row covers the form name, point and reading counts,
 * channel logic, as-left and as-found flags, display and in-spec switches, tool and reagent
 * switches, environment masks, rounding, and point attribute options. The nullable members
 * (ServiceOptionId, the two counts, TechniqueId, SignificantFigures, AcclimationTime) may be
 * absent. Every other member always holds a value, even if only its default.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Measurements.Init
{
    /// <summary>
    /// The settings of one service measurement (with one of its parameters) that an order item's
    /// tasks reach through their service level, for setting up that item's measurements.
    /// </summary>
    public class ServiceMeasurementSettingsView
    {
        /// <summary>
        /// This is nullable while ServiceLevelId is not, so a row can belong to a service level
        /// without belonging to any service option.
        /// </summary>
        public int? ServiceOptionId { get; set; }

        public int ServiceLevelId { get; set; }

        public ServiceTaskAvailability Availability { get; set; }

        public bool MinInSpec { get; set; }

        public bool MaxInSpec { get; set; }

        public int ServiceParameterId { get; set; }

        public int ServiceMeasurementId { get; set; }

        public string ExcelFormName { get; set; }

        /// <summary>
        /// MeasurementPointCount and ReadingCount are nullable, so a row may leave either count
        /// unset; readers have to choose their own fallback.
        /// </summary>
        public int? MeasurementPointCount { get; set; }

        public int? ReadingCount { get; set; }

        /// <summary>
        /// It has the same MultipleChannelLogic type as ChannelsType on MeasurementPointModel.
        /// </summary>
        public MultipleChannelLogic MultiChannelLogic { get; set; }

        /// <summary>
        /// IsAsLeft and IsAsFound are two independent flags rather than one MeasurementBatchType,
        /// so a row can be marked for both sides or for neither.
        /// </summary>
        public bool IsAsLeft { get; set; }

        public bool IsAsFound { get; set; }

        public int DefaultParameterId { get; set; }

        public string MeasurementName { get; set; }

        public string MeasurementPointsNames { get; set; }

        public bool IsAccredited { get; set; }

        public string BackgroundColor { get; set; }

        public bool AllowManualPassFail { get; set; }

        public bool UseExpectedValue { get; set; }

        public bool UseBaseValue { get; set; }

        public bool SetExpectedValueFromTool { get; set; }

        public string CustomFieldsDescription { get; set; }

        public bool AllowCustomFieldPassFail { get; set; }

        public GuardBandLogic GuardBandLogic { get; set; }

        public bool UseGuardBand { get; set; }

        public bool IsPrimaryToolEnabled { get; set; }

        public bool IsSecondaryToolEnabled { get; set; }

        public bool IsReagentEnabled { get; set; }

        public bool IsManualEntryProhibited { get; set; }

        public int ToolTypeId { get; set; }

        public int DisplayOrder { get; set; }

        /// <summary>
        /// It has the same EnvironmentMask type as EnvironmentMaskFluctuation, so the two settings
        /// can be read with the same code.
        /// </summary>
        public EnvironmentMask EnvironmentMask { get; set; }

        public EnvironmentMask EnvironmentMaskFluctuation { get; set; }

        public bool TrackEnvironmentConditionsSeparately { get; set; }

        public bool DisplayMeasurementError { get; set; }

        public bool DisplaySelectedSpecification { get; set; }

        public bool DisplayAmbiguousPassFail { get; set; }

        public bool RequireAdjustment { get; set; }

        public bool DisplayMean { get; set; }

        public bool DisplayMin { get; set; }

        public bool DisplayMax { get; set; }

        public bool SdInSpec { get; set; }

        public bool MeanInSpec { get; set; }

        public bool CvInSpec { get; set; }

        public bool DisplayCv { get; set; }

        public bool DisplaySd { get; set; }

        public bool DisplayTar { get; set; }

        public bool DisplayTur { get; set; }

        public bool DisplayMu { get; set; }

        public bool DisplayCmc { get; set; }

        public bool DisplayTol { get; set; }

        public bool DisplayRange { get; set; }

        public bool DisplayDelta { get; set; }

        public bool RangeInSpec { get; set; }

        public bool DeltaInSpec { get; set; }

        public int? TechniqueId { get; set; }

        /// <summary>
        /// The decimal places are held as text, whereas SignificantFigures is a nullable int.
        /// DecimalPlacesLogic is kept beside both as a separate value.
        /// </summary>
        public string DecimalPlacesValue { get; set; }

        public int? SignificantFigures { get; set; }

        public DecimalPlacesLogic DecimalPlacesLogic { get; set; }

        public MeasurementPointAttributeType MeasurementPointAttributeType { get; set; }

        public bool PointsVaryByAttribute { get; set; }

        public string AttributeName { get; set; }

        public int? AcclimationTime { get; set; }

        public string MeasuredValueTitle { get; set; }

        public string ChannelTitle { get; set; }

        public string SubtitlesToReadings { get; set; }
    }
}
