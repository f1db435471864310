/*
 * Defines one point to be measured within a MeasurementSet: its parameter, expected and nominal
 * values, ranges, tolerances, precision and tools, plus the Measurement rows recorded against it.
 * Tolerances and tool-range settings appear both as scalar fields here and as child rows in
 * MeasurementPointTolerances and MeasurementPointToolRanges, whose columns mirror those fields.
 * Some values, such as RangeMin and RangeMax, come in decimal, string and formula forms, with
 * Errors strings beside them. The class has no behaviour beyond building its deletion text.
 */
using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;
using MeasurementPointType = Sydabex.Core.Lib.Enums.MeasurementPointType;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Measurements
{
    public class MeasurementPoint : BaseEntity, IDataVersion, ILogDeleted, ILocallyAdded
    {
        #region Relations

        /// <summary>
        /// This is a nullable self-reference: a point may link to another MeasurementPoint, and
        /// null means it has no link.
        /// </summary>
        public int? LinkedMeasurementPointId { get; set; }
        public virtual MeasurementPoint LinkedMeasurementPoint { get; set; }

        public HysteresisPoint HysteresisPoint { get; set; }
        public MeasurementNotTakenResult? MeasurementNotTakenResult { get; set; }

        public bool HideFromCertificate { get; set; }
        public string MeasurementNotTakenReason { get; set; }

        public bool IsForeign { get; set; }

        /// <summary>
        /// The MeasurementSet to which the MeasurementPoint belongs.
        /// </summary>
        public int MeasurementSetId { get; set; }
        public virtual MeasurementSet MeasurementSet { get; set; }

        /// <summary>
        /// The UncertaintyBudget the results saved in the measurement point admit (if any).
        /// </summary>
        [System.Obsolete("This property will be removed.")]
        public int? UncertaintyBudgetId { get; set; }

        public string MuParameters { get; set; }

        /// <summary>
        /// ParameterId is non-nullable, so every point refers to a Parameter. ParameterName and
        /// UnitOfMeasure below are separate text fields that nothing here keeps in step with it.
        /// </summary>
        public int ParameterId { get; set; }
        public virtual Parameter Parameter { get; set; }

        /// <summary>
        /// Each end of the range is held as a decimal, a string and a formula, and nothing in this
        /// class derives one form from another.
        /// </summary>
        public decimal? RangeMin { get; set; }
        public string RangeMinString { get; set; }
        public string RangeMinFormula { get; set; }
        public decimal? RangeMax { get; set; }
        public string RangeMaxString { get; set; }
        public string RangeMaxFormula { get; set; }

        public ToleranceType ToleranceType { get; set; }
        public PrecisionType PrecisionType { get; set; }
        public SpecificationMode SpecificationMode { get; set; }

        public ToleranceMode ToleranceMode { get; set; }

        public ToleranceUnit ToleranceUnit { get; set; }

        /// <summary>
        /// Readings and ChannelCount are plain ints with no range check here, so this class does
        /// not reject zero or negative counts.
        /// </summary>
        public int Readings { get; set; }

        public MultipleChannelLogic ChannelsType { get; set; }
        public int ChannelCount { get; set; }

        public string SpecificationName { get; set; }

        public string ParameterName { get; set; }
        public string UnitOfMeasure { get; set; }
        public string DisplayFormat { get; set; }

        public decimal? Resolution { get; set; }

        /// <summary>
        /// ExpectedValue, OriginalExpectedValue and ExpectedValueRaw are independent properties,
        /// and nothing in this class converts between them.
        /// </summary>
        public decimal? ExpectedValue { get; set; }

        /// <summary>
        /// The expected value in its original Target UOM. 
        /// </summary>
        public decimal? OriginalExpectedValue { get; set; }
        public int? ExpectedValueDecimalPlaces { get; set; }

        /// <summary>
        /// The expected value can be a raw format. (Parsable Expression)
        /// </summary>
        public string ExpectedValueRaw { get; set; }


        public decimal? BaseValue { get; set; }


        public decimal? TestValue { get; set; }

        /// <summary>
        /// Nominal and NominalRaw are both decimals, with NominalString as a text form and
        /// NominalErrors as the error string for the group.
        /// </summary>
        public decimal? Nominal { get; set; }

        public decimal? NominalRaw { get; set; }
        public string NominalErrors { get; set; }

        public string NominalString { get; set; }

        public int? DecimalPlaces { get; set; }

        /// <summary>
        /// The mode in which the measurement tool is applied. This could be So/Re (Source/Read).
        /// </summary>
        public ToolApplicationMode? ToolApplicationMode { get; set; }

        /// <summary>
        /// Contains the id of the measurement tool used to measure the measurement point.
        /// </summary>
        public int? MeasurementToolId { get; set; }
        public virtual MeasurementTool MeasurementTool { get; set; }

        /// <summary>
        /// The main and additional tools share the MeasurementTool type and are told apart by their
        /// names and their own id properties.
        /// </summary>
        public int? MeasurementAdditionalToolId { get; set; }
        public virtual MeasurementTool MeasurementAdditionalTool { get; set; }

        public bool IsToolRangesAvailable { get; set; }
        public bool IsSecondaryToolRangesAvailable { get; set; }

        public bool ToolRangeSelected { get; set; }
        public bool ToolSecondaryRangeSelected { get; set; }

        /// <summary>
        /// Contains the id of the tool range of the measurement tool used to measure the measurement point.
        /// </summary>
        [System.Obsolete]
        public int? ToolRangeId { get; set; }
        [System.Obsolete]
        public virtual ToolRange ToolRange { get; set; }

        /// <summary>
        /// The obsolete tool fields from here down share names and types with columns of
        /// MeasurementPointToolRange, which holds them once per tool range through
        /// MeasurementPointToolRanges.
        /// </summary>
        [System.Obsolete]
        public decimal? ToolResolution { get; set; }
        [System.Obsolete]
        public decimal? ToolRangeMin { get; set; }
        [System.Obsolete]
        public decimal? ToolRangeMax { get; set; }
        [System.Obsolete]
        public decimal? ToolToleranceMin { get; set; }
        [System.Obsolete]
        public decimal? ToolToleranceMax { get; set; }
        [System.Obsolete]
        public decimal? ToolPrecision { get; set; }
        [System.Obsolete]
        public decimal ToolResolutionCount { get; set; }
        [System.Obsolete]
        public string ToolPrecisionFormula { get; set; }
        [System.Obsolete]
        public decimal? ToolUncertainty { get; set; }

        [System.Obsolete]
        public ToleranceType ToolToleranceType { get; set; }
        [System.Obsolete]
        public ToleranceMode ToolToleranceMode { get; set; }
        [System.Obsolete]
        public ToleranceUnit ToolToleranceUnit { get; set; }
        [System.Obsolete]
        public bool UseErrorCorrection { get; set; }
        [System.Obsolete]
        public TransformationType TransformationType { get; set; }
        public bool IsMultiTolerance { get; set; }

        public int? AssetRangeId { get; set; }
        /// <summary>
        /// AssetRange is a second link to ToolRange beside the obsolete ToolRange property, and it
        /// pairs with AssetRangeId by name.
        /// </summary>
        public virtual ToolRange AssetRange { get; set; }

        #endregion
        #region Properties

        public int DisplayOrder { get; set; }

        /// <summary>
        /// ConversionMultiplier is nullable, so code that uses it has to handle null before
        /// multiplying.
        /// </summary>
        public decimal? ConversionMultiplier { get; set; }

        public DateTime CreatedOnUtc { get;set; }
        public DateTime UpdatedOnUtc { get; set; }

        public byte[] DataVersion { get; set; }

        /// <summary>
        /// The tolerance limits repeat the value, Raw, Errors and DecimalPlaces pattern, with added
        /// range and formula forms. MeasurementPointTolerance rows have the same shape, plus an
        /// AccuracyClass and an EvaluationOrder on each row.
        /// </summary>
        public decimal? ToleranceMinimumRaw { get; set; }
        public decimal? ToleranceMaximumRaw { get; set; }
        public string ToleranceErrors { get; set; }
        public int? ToleranceDecimalPlaces { get; set; }
        public decimal? ToleranceRangeMinimum { get; set; }
        public decimal? ToleranceRangeMaximum { get; set; }
        public decimal? ToleranceMinimum { get; set; }
        public decimal? ToleranceMaximum { get; set; }
        public decimal? Precision { get; set; }
        /// <summary>
        /// ResolutionCount is a non-nullable decimal, unlike the nullable figures around it, so it
        /// reads 0 when it is never set.
        /// </summary>
        public decimal ResolutionCount { get; set; }

        public string PrecisionFormula { get; set; }
        /// <summary>
        /// None of these collections is initialised here, so each can be null until it is assigned
        /// or loaded.
        /// </summary>
        public virtual ICollection<Measurement> Measurements { get; set; }

        public virtual ICollection<MeasurementPointTolerance> MeasurementPointTolerances { get; set; }

        public virtual ICollection<MeasurementPointToolRange> MeasurementPointToolRanges { get; set; }

        public string ToleranceMaximumFormula { get; set; }
        public string ToleranceMinimumFormula { get; set; }
        public string ToleranceFormulaError { get; set; }

        public MeasurementPointType MeasurementPointType { get; set; }

        public bool? IsAccredited { get; set; }

        public string GetDeleteInfo()
        {
            // Passes a fixed type-name string to the inherited ComposeDeletionInfo.
            return ComposeDeletionInfo("MeasurementPoint");
        }

        #endregion

        public bool IsLocallyAdded { get; set; }
    }
}
