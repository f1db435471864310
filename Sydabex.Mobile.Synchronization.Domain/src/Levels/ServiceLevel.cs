using System;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
    /// <summary>
    /// Represents a service level which records whether a particular service should be done, and the parameters to use if it should be done.
    /// </summary>
    public class ServiceLevel : BaseEntity
    {
        #region Model Properties

        /// <summary>
        /// Sets if level produce pass/fail results or results in reverse
        /// </summary>
        public bool ChecklistPassFail { get; set; }

        /// <summary>
        /// Service Level Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Annotation
        /// </summary>
        public string Annotation { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Reference Document
        /// </summary>
        public string DocumentNumber { get; set; }
        /// <summary>
        /// Reference Document Section
        /// </summary>
        public string DocumentSection { get; set; }
        /// <summary>
        /// Service Level Code for External Systems
        /// </summary>
        public string ServiceLevelCode { get; set; }
        /// <summary>
        /// Service Level System Mode
        /// </summary>
        public ServiceSystemMode SystemMode { get; set; }
        /// <summary>
        /// Indicates if the service level was deleted
        /// </summary>
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Service Group
        /// </summary>
        public int ServiceGroupId { get; set; }
        #endregion
    }
    /// <summary>
    /// Default parameter value for a level; ClientServiceLevelParameter carries the client-specific
    /// override.
    /// </summary>
    public class ServiceLevelParameter : BaseEntity
    {
        #region Model Properties
        public int ServiceParameterId { get; set; }
        public int ServiceLevelId { get; set; }
        public string SelectedValue { get; set; }
        #endregion
    }
    /// <summary>
    /// Template for a measurement in a service group; its conversion rule ids point to
    /// ConversionRule rows whose fields MeasurementSet holds copied inline.
    /// </summary>
    public class ServiceMeasurement : BaseEntity
    {
        #region Model Properties
        /// <summary>
        /// Id of the service group for which the service will be performed
        /// </summary>
        public int ServiceGroupId { get; set; }
        /// <summary>
        /// Technique Id
        /// </summary>
        public int? TechniqueId { get; set; }
        /// <summary>
        /// Mask with editable parameters on this measurement
        /// </summary>
        public ServiceParameterMask ParameterMask { get; set; }
        /// <summary>
        /// Display order of the measurement
        /// </summary>
        public int DisplayOrder { get; set; }
        /// <summary>
        /// Color of the background of the measurement
        /// </summary>
        public string BackgroundColor { get; set; }
        /// <summary>
        /// Name of the measurement
        /// </summary>
        public string MeasurementName { get; set; }
        /// <summary>
        /// Names of the measurement points used on each section of this measurement as customized by the user
        /// </summary>
        public string MeasurementPointsNames { get; set; }
        /// <summary>
        /// Indicates if the results contained on this measurement are taken before adjustment
        /// </summary>
        public bool IsAsFound { get; set; }
        /// <summary>
        /// Indicates if the results contained on this measurement are taken after adjustment
        /// </summary>
        public bool IsAsLeft { get; set; }
        /// <summary>
        /// Changes the number of measurements points by service level of functional on pass and fail
        /// </summary>
        public bool PointsVaryByServiceLevel { get; set; }
        /// <summary>
        /// Changes the number of additional measurements points by service level for % of FS, % of NOM, and MU regression % of FS and % of NOM
        /// </summary>
        public bool AdditionalPointsVaryByServiceLevel { get; set; }
        /// <summary>
        /// Default number of measurement points for this measurement
        /// </summary>
        public int? MeasurementPointCount { get; set; }
        /// <summary>
        /// Number of Readings per point
        /// </summary>
        public int? ReadingCount { get; set; }
        /// <summary>
        /// Tool Type Id
        /// </summary>
        public int ToolTypeId { get; set; }
        /// <summary>
        /// Default Parameter Id
        /// </summary>
        public int DefaultParameterId { get; set; }
        /// <summary>
        /// Changes the number of readings by service level of functional on pass and fail
        /// </summary>
        public bool ReadingsVaryByServiceLevel { get; set; }
        /// <summary>
        /// Multi-Channel Logic
        /// </summary>
        public MultipleChannelLogic MultiChannelLogic { get; set; }
        /// <summary>
        /// Controls which multi-channel options are configurable by service level
        /// </summary>
        public bool MultiChannelOptionsVaryByServiceLevel { get; set; }
        /// <summary>
        /// Channel Title
        /// </summary>
        public string ChannelTitle { get; set; }
        /// <summary>
        /// Subtitles to readings
        /// </summary>
        public string SubtitlesToReadings { get; set; }
        /// <summary>
        /// Reading Entry Logic
        /// </summary>
        public ReadingEntryLogic ReadingEntryLogic { get; set; }
        /// <summary>
        /// Reading Entry Math
        /// </summary>
        public ReadingEntryMath ReadingEntryMath { get; set; }
        /// <summary>
        /// Conversion Rule Id
        /// </summary>
        public int? ReadingConversionRuleId { get; set; }
        /// <summary>
        /// Conversion Logic
        /// </summary>
        public ConversionLogic? NominalConversionLogic { get; set; }
        /// <summary>
        /// Conversion Rule Id
        /// </summary>
        public int? NominalConversionRuleId { get; set; }
        /// <summary>
        /// Conversion logic
        /// </summary>
        public ConversionLogic? SpecificationConversionLogic { get; set; }
        /// <summary>
        /// Conversion Rule Id
        /// </summary>
        public int? SpecificationConversionRuleId { get; set; }
        /// <summary>
        /// Conversion logic
        /// </summary>
        public ConversionLogic? MeanValueConversionLogic { get; set; }
        /// <summary>
        /// Conversion Rule Id
        /// </summary>
        public int? MeanValueConversionRuleId { get; set; }
        /// <summary>
        /// Conversion logic
        /// </summary>
        public ConversionLogic? SdValueConversionLogic { get; set; }
        /// <summary>
        /// Conversion Rule Id
        /// </summary>
        public int? SdValueConversionRuleId { get; set; }
        /// <summary>
        /// Conversion logic
        /// </summary>
        public ConversionLogic? CvValueConversionLogic { get; set; }
        /// <summary>
        /// Conversion Rule Id
        /// </summary>
        public int? CvValueConversionRuleId { get; set; }
        /// <summary>
        /// Conversion logic
        /// </summary>
        public ConversionLogic? TolConversionLogic { get; set; }
        /// <summary>
        /// Conversion Rule Id
        /// </summary>
        public int? TolConversionRuleId { get; set; }
        /// <summary>
        /// Conversion logic
        /// </summary>
        public ConversionLogic? TarConversionLogic { get; set; }
        /// <summary>
        /// Conversion Rule Id
        /// </summary>
        public int? TarConversionRuleId { get; set; }
        /// <summary>
        /// Conversion logic
        /// </summary>
        public ConversionLogic? TurConversionLogic { get; set; }
        /// <summary>
        /// Conversion Rule Id
        /// </summary>
        public int? TurConversionRuleId { get; set; }
        /// <summary>
        /// Guard band logic
        /// </summary>
        public GuardBandLogic GuardBandLogic { get; set; }
        /// <summary>
        /// Use Guard Band
        /// </summary>
        public bool UseGuardBand { get; set; }
        /// <summary>
        /// Use Expected Value
        /// </summary>
        public bool UseExpectedValue { get; set; }
        /// <summary>
        /// Use Base Value
        /// </summary>
        public bool UseBaseValue { get; set; }
        /// <summary>
        /// Set Expected Value From Tool
        /// </summary>
        public bool SetExpectedValueFromTool { get; set; }
        /// <summary>
        /// Is primary tool enabled
        /// </summary>
        public bool IsPrimaryToolEnabled { get; set; }
        /// <summary>
        /// Is secondary tool enabled
        /// </summary>
        public bool IsSecondaryToolEnabled { get; set; }
        /// <summary>
        /// Is reagent enabled
        /// </summary>
        public bool IsReagentEnabled { get; set; }
        /// <summary>
        /// Manual entry is prohibited
        /// </summary>
        public bool IsManualEntryProhibited { get; set; }
        /// <summary>
        /// Indicates if the measurement output is a comparison between the instrument under test and a reference UUT with an error or calibration expiry.
        /// </summary>
        public bool DisplayMeasurementError { get; set; }
        /// <summary>
        /// Indicates if the selected specifications will be displayed on the report, or the used specification only.
        /// </summary>
        public bool DisplaySelectedSpecification { get; set; }
        /// <summary>
        /// Display Mean
        /// </summary>
        public bool DisplayMean { get; set; }
        /// <summary>
        /// Display Max
        /// </summary>
        public bool DisplayMax { get; set; }
        /// <summary>
        /// Display Min
        /// </summary>
        public bool DisplayMin { get; set; }
        /// <summary>
        /// Display TAR
        /// </summary>
        public bool DisplayTar { get; set; }
        /// <summary>
        /// Display CV
        /// </summary>
        public bool DisplayCv { get; set; }
        /// <summary>
        /// Display Standard Deviation
        /// </summary>
        public bool DisplaySd { get; set; }
        /// <summary>
        /// Acceptable Error varies by service level
        /// </summary>
        public bool AcceptableErrorVariesByServiceLevel { get; set; }
        /// <summary>
        /// Acceptable CV varies by service level
        /// </summary>
        public bool AcceptableCvVariesByServiceLevel { get; set; }
        /// <summary>
        /// Acceptable TAR varies by service level
        /// </summary>
        public bool AcceptableTarVariesByServiceLevel { get; set; }
        /// <summary>
        /// Acceptable TUR varies by service level
        /// </summary>
        public bool AcceptableTurVariesByServiceLevel { get; set; }
        /// <summary>
        /// Decimal Places logic.
        /// </summary>
        public DecimalPlacesLogic DecimalPlacesLogic { get; set; }
        /// <summary>
        /// Decimal Places when used with Force mode or if Preserve cannot be applied.
        /// </summary>
        public string DecimalPlacesValue { get; set; }
        /// <summary>
        /// Sets the number of significant figures for numbers and the quantity of decimal places for strings.
        /// </summary>
        public int? SignificantFigures { get; set; }
        /// <summary>
        /// Indicates if the Standard Deviation must be IN or OOT in regards to the specification for the measurement set.
        /// </summary>
        public bool SdInSpec { get; set; }
        /// <summary>
        /// Indicates if the Mean must be IN or OOT in regards to the specification for the measurement set.
        /// </summary>
        public bool MeanInSpec { get; set; }
        /// <summary>
        /// Indicates if the CV must be IN or OOT in regards to the specification for the measurement set.
        /// </summary>
        public bool CvInSpec { get; set; }
        /// <summary>
        /// Indicates if the Max value is checked for IN or OOT in regards to the specification for the measurement set.
        /// </summary>
        public bool MaxInSpec { get; set; }
        /// <summary>
        /// Indicates if the Min value is checked for IN or OOT in regards to the specification for the measurement set.
        /// </summary>
        public bool MinInSpec { get; set; }
        /// <summary>
        /// Display TUR
        /// </summary>
        public bool DisplayTur { get; set; }
        /// <summary>
        /// Display MU
        /// </summary>
        public bool DisplayMu { get; set; }
        /// <summary>
        /// Display CMC
        /// </summary>
        public bool DisplayCmc { get; set; }
        /// <summary>
        /// Display Tolerance
        /// </summary>
        public bool DisplayTol { get; set; }
        /// <summary>
        /// Indicates if this measurement is under the scope of accreditation
        /// </summary>
        public bool IsAccredited { get; set; }
        /// <summary>
        /// Indicates if an IN or OOT result may be simultaneously made available for an obtained result
        /// </summary>
        public bool DisplayAmbiguousPassFail { get; set; }
        /// <summary>
        /// Indicates if calibration adjustments are recommended
        /// </summary>
        public bool RequireAdjustment { get; set; }
        /// <summary>
        /// Applies calibration adjustment threshold for this service as a % of the acceptable measurement error
        /// </summary>
        public bool AdjustmentThresholdVariesByServiceLevel { get; set; }
        /// <summary>
        /// Indicates if the significance of error for out of tolerance results will vary by service level
        /// </summary>
        public bool OotSignificanceByServiceLevel { get; set; }
        /// <summary>
        /// Indicates if users can IN or OOT measurements if acceptance criteria is not met
        /// </summary>
        public bool AllowManualPassFail { get; set; }
        /// <summary>
        /// Value separated by carriage return for custom pass/fail fields. Name:value pair separated by semicolon.
        /// </summary>
        public string CustomFieldsDescription { get; set; }
        /// <summary>
        /// Environment Mask
        /// </summary>
        public EnvironmentMask EnvironmentMask { get; set; }
        /// <summary>
        /// Indicates if user should have the Pass/Fail selector before bulk reading entry
        /// </summary>
        public bool DisplayPassFailSelector { get; set; }
        /// <summary>
        /// Indicates is the measurement set difference between max and min in a measurement point is OOT by more than the writing tolerance
        /// </summary>
        public bool DisplayRange { get; set; }
        /// <summary>
        /// Indicates is the measurement set difference between each measurement point should be OOT by more than the writing tolerance
        /// </summary>
        public bool DisplayDelta { get; set; }
        /// <summary>
        /// Determines if the measurement set difference between max and min in a measurement point within the acceptance criteria
        /// </summary>
        public bool RangeInSpec { get; set; }
        /// <summary>
        /// Determines if the measurement set difference between each measurement point should be within the acceptance criteria as suggested by the tolerance software
        /// </summary>
        public bool DeltaInSpec { get; set; }
        /// <summary>
        /// Measurement Point Attribute Type
        /// </summary>
        public MeasurementPointAttributeType AttributeType { get; set; }
        /// <summary>
        /// Changes the number of configured measurement points by category
        /// </summary>
        public bool PointsVaryByAttribute { get; set; }
        /// <summary>
        /// An identifier to indicate which category or attribute to display on reports in place of the measurement number
        /// </summary>
        public string AttributeName { get; set; }
        /// <summary>
        /// Indicates the time the device must allow to acclimate to the environment
        /// </summary>
        public int? AcclimationTime { get; set; }
        /// <summary>
        /// Variable for setting time to acclimate at service level
        /// </summary>
        public bool AcclimationTimeVaryByServiceLevel { get; set; }
        /// <summary>
        /// The title to display on the column which contains the measured values and to which the writting or devaition specification limits are applicable
        /// </summary>
        public string MeasuredValueTitle { get; set; }
        /// <summary>
        /// Environment Mask Fluctuation
        /// </summary>
        public EnvironmentMask EnvironmentMaskFluctuation { get; set; }
        /// <summary>
        /// Track Environment Conditions Separately
        /// </summary>
        public bool TrackEnvironmentConditionsSeparately { get; set; }
        #endregion
    }
    /// <summary>
    /// Custom field shown on a service measurement; DisplayOrder and LineBreakAfter set its layout.
    /// </summary>
    public class ServiceMeasurementField : BaseEntity
    {
        #region Model Properties
        public string Name { get; set; }
        public CustomFieldType Type { get; set; }
        public int Width { get; set; }
        public string DefaultValue { get; set; }
        public bool IsRequired { get; set; }
        public bool LineBreakAfter { get; set; }
        public int ServiceMeasurementId { get; set; }
        public int DisplayOrder { get; set; }
        public string FieldId { get; set; }
        /// <summary>
        /// Stored as text; nothing in this class gives its format.
        /// </summary>
        public string ValidValues { get; set; }
        public ServiceMeasurementFieldVisibility Visibility { get; set; }
        public string LinkedAttribute { get; set; }
        #endregion
    }
    /// <summary>
    /// Optional service choice in a group; the PriceBy flags mark which selections add charges.
    /// </summary>
    public class ServiceOption : BaseEntity
    {
        #region Model Properties
        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Service Level System Mode
        /// </summary>
        public ServiceSystemMode SystemMode { get; set; }
        /// <summary>
        /// Indicates if the service level was deleted
        /// </summary>
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Indicates if the service option should be hidden from checklist prompt
        /// </summary>
        public bool HideFromChecklist { get; set; }
        /// <summary>
        /// Indicates the display order for the check options
        /// </summary>
        public int DisplayOrder { get; set; }
        /// <summary>
        /// Service Group
        /// </summary>
        public int ServiceGroupId { get; set; }
        /// <summary>
        /// Indicates if the option will lead to additional charges based on custom fields or parameters
        /// </summary>
        public bool PriceByCategory { get; set; }
        /// <summary>
        /// Indicates if the option will lead to additional charges based on selected channels
        /// </summary>
        public bool PriceByChannel { get; set; }
        /// <summary>
        /// Indicates if the option will lead to additional charges based on selected service attributes
        /// </summary>
        public bool PriceByAttribute { get; set; }
        #endregion
    }
    /// <summary>
    /// Preset value of a measurement field when this option is chosen.
    /// </summary>
    public class ServiceOptionField : BaseEntity
    {
        #region Model Properties
        /// <summary>
        /// Service Measurement Field
        /// </summary>
        public int ServiceMeasurementFieldId { get; set; }
        /// <summary>
        /// Service Option
        /// </summary>
        public int ServiceOptionId { get; set; }
        /// <summary>
        /// Previously Selected Value
        /// </summary>
        public string SelectedValue { get; set; }
        /// <summary>
        /// Custom field batch type
        /// </summary>
        public CustomFieldBatchType CustomFieldBatchType { get; set; }
        #endregion
    }
    /// <summary>
    /// Preset value of a service parameter when this option is chosen.
    /// </summary>
    public class ServiceOptionParameter : BaseEntity
    {
        #region Model Properties
        public int ServiceParameterId { get; set; }
        public int ServiceOptionId { get; set; }
        public string SelectedValue { get; set; }
        #endregion
    }
}
