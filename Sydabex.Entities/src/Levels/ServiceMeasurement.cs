/*
 * Holds the setup of one measurement inside a service group: which tool type, default parameter
 * and optional technique it uses, how readings are entered and converted, which results are
 * displayed and checked against spec, and which settings may differ per service level. Its
 * ServiceParameters and ServiceMeasurementFields children point back through their
 * ServiceMeasurementId; the class carries data only and runs no logic.
 */
using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Companies;

namespace Sydabex.Entities.Levels
{
    public class ServiceMeasurement : BaseEntity
    {
        /// <summary>
        /// Required foreign key to the owning group, paired with the ServiceGroup navigation near
        /// the end of the class.
        /// </summary>
        public int ServiceGroupId { get; set; }

        /// <summary>
        /// Nullable, so a measurement may have no Technique, while ToolTypeId and
        /// DefaultParameterId below are plain ints that always hold a value.
        /// </summary>
        public int? TechniqueId { get; set; }

        /// <summary>
        /// Uses the same ServiceParameterMask enum as ServiceParameter.ParameterType on the child
        /// ServiceParameters rows.
        /// </summary>
        public ServiceParameterMask ParameterMask { get; set; }

        public int DisplayOrder { get; set; }

        public string BackgroundColor { get; set; }

        public string MeasurementName { get; set; }

        /// <summary>
        /// Point names are kept as one string next to the nullable MeasurementPointCount; nothing
        /// here splits or checks that text against the count.
        /// </summary>
        public string MeasurementPointsNames { get; set; }

        public bool IsAsFound { get; set; }

        public bool IsAsLeft { get; set; }

        /// <summary>
        /// This and the other VaryByServiceLevel or VariesByServiceLevel booleans further down are
        /// independent flags, each sitting beside the setting it names, such as
        /// AcclimationTimeVaryByServiceLevel beside AcclimationTime.
        /// </summary>
        public bool PointsVaryByServiceLevel { get; set; }
                
        public bool AdditionalPointsVaryByServiceLevel { get; set; }

        public int? MeasurementPointCount { get; set; }

        public int ToolTypeId { get; set; }

        public int DefaultParameterId { get; set; }
        
        public bool ReadingsVaryByServiceLevel { get; set; }
        
        public bool MultiChannelOptionsVaryByServiceLevel { get; set; }
                
        public string ChannelTitle { get; set; }

        public string SubtitlesToReadings { get; set; }

        public bool UseExpectedValue { get; set; }

        public bool UseBaseValue { get; set; }

        public bool SetExpectedValueFromTool { get; set; }

        public int? ReadingCount { get; set; }

        public MultipleChannelLogic MultiChannelLogic { get; set; }

        public ReadingEntryLogic ReadingEntryLogic { get; set; }

        /// <summary>
        /// Reading conversion is set by a rule id alone; from here on each converted value
        /// (Nominal, Specification, MeanValue, SdValue, CvValue, Tol, Tar, Tur) is a nullable
        /// ConversionLogic followed by its own nullable rule id.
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

        public ReadingEntryMath ReadingEntryMath { get; set; }
        
        /// <summary>
        /// GuardBandLogic is stored whether or not UseGuardBand is set; the flag does not clear or
        /// ignore it within this class.
        /// </summary>
        public GuardBandLogic GuardBandLogic { get; set; }
        
        public bool UseGuardBand { get; set; }

        public bool IsPrimaryToolEnabled { get; set; }

        public bool IsSecondaryToolEnabled { get; set; }

        public bool IsReagentEnabled { get; set; }

        public bool IsManualEntryProhibited { get; set; }

        public bool DisplayMeasurementError { get; set; }

        public bool DisplaySelectedSpecification { get; set; }

        public bool DisplayMean { get; set; }

        public bool DisplayMax { get; set; }

        public bool DisplayMin { get; set; }

        public bool DisplayTar { get; set; }

        public bool DisplayCv { get; set; }

        public bool DisplaySd { get; set; }

        public bool AcceptableErrorVariesByServiceLevel { get; set; }

        public bool AcceptableCvVariesByServiceLevel { get; set; }

        public bool AcceptableTarVariesByServiceLevel { get; set; }

        public bool AcceptableTurVariesByServiceLevel { get; set; }

        /// <summary>
        /// Decimal places are a logic enum plus a free string value, kept apart from the nullable
        /// SignificantFigures further down.
        /// </summary>
        public DecimalPlacesLogic DecimalPlacesLogic { get; set; }

        public string DecimalPlacesValue { get; set; }

        /// <summary>
        /// The InSpec flags (Sd, Mean, Cv, Max, Min, and later Range and Delta) match Display flags
        /// for the same statistic, but the two sets are stored independently.
        /// </summary>
        public bool SdInSpec { get; set; }

        public bool MeanInSpec { get; set; }

        public bool CvInSpec { get; set; }

        public bool MaxInSpec { get; set; }

        public bool MinInSpec { get; set; }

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
        /// EnvironmentMask and EnvironmentMaskFluctuation near the end share one enum type.
        /// </summary>
        public EnvironmentMask EnvironmentMask { get; set; }

        public bool DisplayPassFailSelector { get; set; }

        public bool DisplayRange { get; set; }

        public bool  DisplayDelta { get; set; }

        public bool RangeInSpec { get; set; }

        public bool DeltaInSpec { get; set; }

        public int? SignificantFigures { set; get; }

        /// <summary>
        /// AttributeType, PointsVaryByAttribute and AttributeName together describe attribute-based
        /// points; ServiceMeasurementField.LinkedAttribute is a separate string on the field rows.
        /// </summary>
        public MeasurementPointAttributeType AttributeType { get; set; }

        public bool PointsVaryByAttribute { get; set; }

        public string AttributeName { get; set; }

        public int? AcclimationTime { get; set; }

        public bool AcclimationTimeVaryByServiceLevel { get; set; }

        public string MeasuredValueTitle { get; set; }

        public virtual ServiceGroup ServiceGroup { get; set; }

        public virtual ToolType ToolType { get; set; }

        public virtual Parameter DefaultParameter { get; set; }

        public virtual Technique Technique { get; set; }

        public EnvironmentMask EnvironmentMaskFluctuation { get; set; }

        public bool TrackEnvironmentConditionsSeparately { get; set; }
        
        /// <summary>
        /// Child rows whose ServiceMeasurementId points back at this measurement.
        /// </summary>
        public virtual ICollection<ServiceParameter> ServiceParameters { get; set; }
        
        public virtual ICollection<ServiceMeasurementField> ServiceMeasurementFields { get; set; }
    }
}
