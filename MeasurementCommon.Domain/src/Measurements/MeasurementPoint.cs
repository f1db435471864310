using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.ValueObjects;
using Sydabex.Core.Shared.Extensions;
using MeasurementCommon.Domain.Models.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeasurementCommon.Domain.Models.Measurements
{
    /// <summary>
    /// Contains the transfer standard system's range settings for the measurement detail.
    /// </summary>
    public class MeasurementPoint : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, IRowVersion, ILogMetadata
    {
        #region Expected Value Properties
        /// <summary>
        /// Self-reference to another point on which this one may depend.
        /// </summary>
        public int? LinkedMeasurementPointId { get; set; }
        public virtual MeasurementPoint LinkedMeasurementPoint { get; set; }
        public HysteresisPoint HysteresisPoint { get; set; }
        public MeasurementNotTakenResult? MeasurementNotTakenResult { get; set; }
        public bool HideFromCertificate { get; set; }
        public string MeasurementNotTakenReason { get; set; }

        public bool IsForeign { get; set; }

        public int MeasurementSetId { get; set; }
        public virtual MeasurementSet MeasurementSet { get; set; }

        /// <summary>
        /// Uncertainty Budget Id it's not being used anymore, now MuParameters are the property used from now on.
        /// This property will be removed in a future release.
        /// </summary>
        [Obsolete("This property will be removed.")]
        public int? UncertaintyBudgetId { get; set; }
        public string MuParameters { get; set; }
        public int ParameterId { get; set; }
        public virtual Parameter Parameter { get; set; }

        /// <summary>
        /// This property was from the old spec tolerance, it's not being used anymore, now ToleranceRangeMin property is used from now on.
        /// </summary>
        public decimal? RangeMin { get; set; }

        /// <summary>
        /// This property was from the old spec tolerance, it's not being used anymore, now ToleranceRangeMinString property is used from now on.
        /// </summary>
        public string RangeMinString { get; set; }
        public string RangeMinFormula { get; set; }

        /// <summary>
        /// This property was from the old spec tolerance, it's not being used anymore, now ToleranceRangeMax property is used from now on.
        /// </summary>
        public decimal? RangeMax { get; set; }

        /// <summary>
        /// This property was from the old spec tolerance, it's not being used anymore, now ToleranceRangeMaxString property is used from now on.
        /// </summary>
        public string RangeMaxString { get; set; }
        public string RangeMaxFormula { get; set; }

        /// <summary>
        /// This property was from the old spec tolerance, it's not being used anymore, now ToleranceType property is used from now on.
        /// </summary>
        public ToleranceType ToleranceType { get; set; }

        /// <summary>
        /// This property was from the old spec tolerance, it's not being used anymore, now PrecisionType property is used from now on.
        /// </summary>
        public PrecisionType PrecisionType { get; set; }

        public SpecificationMode SpecificationMode { get; set; }
        public ToleranceMode ToleranceMode { get; set; }
        public ToleranceUnit ToleranceUnit { get; set; }
        public int Readings { get; set; }

        public MultipleChannelLogic ChannelsType { get; set; }
        public int ChannelCount { get; set; }
        public string SpecificationName { get; set; }

        public string ParameterName { get; set; }

        /// <summary>
        /// If this is a measurement point using measurement raw and nominal measurements specified , this field will contain the unit of measure of that quantity.
        /// </summary>
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// If this is a measurement point using measurement raw and nominal measurements specified , this field will have the number of decimal places required to work with the unit of measure.
        /// </summary>
        public string DisplayFormat { get; set; }

        /// <summary>
        /// Represents the Value when a measurement for this measurement point is taken.
        /// </summary>
        public decimal? Resolution { get; set; }

        /// <summary>
        /// This property is going to be remove in next releases. Please use ExpectedValue.
        /// </summary>
        public decimal? ExpectedValue { get; set; }

        /// <summary>
        /// Represents the Expected Value without taking into consideration the Range Factor.
        /// </summary>
        public decimal? OriginalExpectedValue { get; set; }

        /// <summary>
        /// Represents the quantity of decimal places of the expected value.
        /// </summary>
        public int? ExpectedValueDecimalPlaces { get; set; }
        public string ExpectedValueRaw { get; set; }
        public decimal? BaseValue { get; set; }
        public decimal? TestValue { get; set; }
        public decimal? Nominal { get; set; }
        public decimal? NominalRaw { get; set; }
        public string NominalErrors { get; set; }
        public string NominalString { get; set; }
        public int? DecimalPlaces { get; set; }
        public ToolApplicationMode? ToolApplicationMode { get; set; }

        //Primary Tool
        public int? MeasurementToolId { get; set; }
        public virtual MeasurementTool MeasurementTool { get; set; }

        //Secondary Tool
        public int? MeasurementAdditionalToolId { get; set; }
        public virtual MeasurementTool MeasurementAdditionalTool { get; set; }

        #region C1001 Multiple Ranges

        /// <summary>
        /// Stores if primary tool has ranges available.
        /// </summary>
        public bool IsToolRangesAvailable { get; set; }

        /// <summary>
        /// Stores if secondary tool has ranges available.
        /// </summary>
        public bool IsSecondaryToolRangesAvailable { get; set; }

        /// <summary>
        /// Stores if primary tool any range selected.
        /// </summary>
        public bool ToolRangeSelected { get; set; }

        /// <summary>
        /// Stores if secondary tool any range selected.
        /// </summary>
        public bool ToolSecondaryRangeSelected { get; set; }

        #endregion

        #region Deprecated Properties

        [Obsolete]
        public int? ToolRangeId { get; set; }

        [Obsolete]
        public virtual ToolRange ToolRange { get; set; }

        /// <summary>
        /// This property is unused and will be removed in the future. Please map to Measurement entity if missing something.
        /// </summary>
        [Obsolete]
        public decimal? ToolResolution { get; set; }

        /// <summary>
        /// This property is going to be remove in next releases. Use ToolTolerance instead.
        /// </summary>
        [Obsolete]
        public decimal? ToolRangeMin { get; set; }

        /// <summary>
        /// This property is going to be remove in next releases. Use ToolTolerance instead.
        /// </summary>
        [Obsolete]
        public decimal? ToolRangeMax { get; set; }

        /// <summary>
        /// This property is going to be remove in next releases. Use ToolTolerance instead.
        /// </summary>
        [Obsolete]
        public string ToolPrecisionFormula { get; set; }

        /// <summary>
        /// This property is going to be remove in next releases. Use ToolTolerance instead.
        /// </summary>
        [Obsolete]
        public decimal? ToolUncertainty { get; set; }

        /// <summary>
        /// This property is going to be remove in next releases. Use ToolTolerance instead.
        /// </summary>
        [Obsolete]
        public ToleranceType ToolToleranceType { get; set; }

        /// <summary>
        /// This property is going to be remove in next releases. Use ToolTolerance instead.
        /// </summary>
        [Obsolete]
        public ToleranceMode ToolToleranceMode { get; set; }

        /// <summary>
        /// This property is going to be remove in next releases. Use ToolTolerance instead.
        /// </summary>
        [Obsolete]
        public ToleranceUnit ToolToleranceUnit { get; set; }

        /// <summary>
        /// This property is going to be remove in next releases. From now on the application will always use error correction.
        /// </summary>
        [Obsolete]
        public bool UseErrorCorrection { get; set; }

        /// <summary>
        /// This property is going to be remove in next releases. From now on the application will always use linear calculation.
        /// </summary>
        [Obsolete]
        public TransformationType TransformationType { get; set; }

        #endregion

        /// <summary>
        /// When set, the tolerances in MeasurementPointTolerances are evaluated in ascending
        /// EvaluationOrder.
        /// </summary>
        public bool IsMultiTolerance { get; set; }

        #endregion

        public int? AssetRangeId { get; set; }
        public int DisplayOrder { get; set; }
        public decimal? ConversionMultiplier { get; set; }
        /// <summary>
        /// Represents the Tool Tolerance range Configured for this Point.
        /// </summary>
        [Obsolete]
        public Tolerance ToolTolerance { get; set; } = Tolerance.CreateDefault();
        /// <summary>
        /// Represents the Tolerance range Configured for this Point.
        /// </summary>
        public Tolerance Tolerance { get; set; } = Tolerance.CreateDefault();


        #region ETC

        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public byte[] DataVersion { get; set; }
        public decimal? ToleranceMinimumRaw { get; set; }
        public decimal? ToleranceMaximumRaw { get; set; }
        public string ToleranceErrors { get; set; }
        public int? ToleranceDecimalPlaces { get; set; }
        public decimal? ToleranceRangeMinimum { get; set; }
        public decimal? ToleranceRangeMaximum { get; set; }
        public string PrecisionFormula { get; set; }
        public string ToleranceMaximumFormula { get; set; }
        public string ToleranceMinimumFormula { get; set; }
        public string ToleranceFormulaError { get; set; }
        public Sydabex.Core.Lib.Enums.MeasurementPointType MeasurementPointType { get; set; }

        public bool? IsAccredited { get; set; }

        public virtual ICollection<Measurement> Measurements { get; set; }
        /// <summary>
        /// List of tolerances assigned to this MeasurementPoint.
        /// </summary>
        public virtual ICollection<MeasurementPointTolerance> MeasurementPointTolerances { get; set; }
        /// <summary>
        /// List of applicable tool ranges used for this MeasurementPoint.
        /// </summary>
        public virtual ICollection<MeasurementPointToolRange> MeasurementPointToolRanges { get; set; }

        #endregion ETC

        #region Methods

        /// <summary>
        /// Clones scalar properties, and navigations only when asked. By default the copy has Id 0
        /// and a null DataVersion so it can be inserted as a new row.
        /// </summary>
        public MeasurementPoint CreateCopy(bool clonePrimaryKey = false, bool cloneRowVersion = false, bool cloneNavigationProperties = false)
        {
            // Navigation properties are excluded from the clone unless cloneNavigationProperties
            // is set.
            var result = this.CloneProperties(excludeNavigationProperties: !cloneNavigationProperties);
            if (!clonePrimaryKey)
            {
                result.Id = 0;
            }
            if (!cloneRowVersion)
            {
                result.DataVersion = null;
            }
            // These are cleared explicitly as well, so the copy never shares its set, parameter or
            // measurements with the source.
            if (!cloneNavigationProperties)
            {
                result.MeasurementSet = null;
                result.Parameter = null;
                result.Measurements = null;
            }
            // Builds a new Tolerance from the source's values so the copy does not share the same
            // Tolerance instance.
            result.Tolerance = Tolerance.Create(this.Tolerance.Minimum, this.Tolerance.Maximum, this.Tolerance.Precision, this.Tolerance.ResolutionCount);

            // The obsolete tool tolerance is always reset to the default and is never copied.
            result.ToolTolerance = Tolerance.CreateDefault();
            return result;
        }

        public string GetMetadata()
        {
            return $"{SpecificationName}|{MeasurementSetId}";
        }

        public void UpdateOriginalExpectedValue(decimal? originalExpectedValue, decimal? baseValue, decimal? testValue)
        {
            OriginalExpectedValue = originalExpectedValue;
            BaseValue = baseValue;
            TestValue = testValue;
        }

        public void UpdateExpectedValue(decimal? expectedValue)
        {
            ExpectedValue = expectedValue;
        }

        public void UpdateSpecificationName(string specificationName)
        {
            SpecificationName = specificationName;
        }

        public void UpdateExpectedValueRaw(string expectedValueRaw)
        {
            ExpectedValueRaw = expectedValueRaw;
        }

        /// <summary>
        /// Merges the new comma-separated errors into the existing list, trimming each entry and
        /// dropping duplicates. For example, existing "A, B" plus "B,C" becomes "A,B,C".
        /// </summary>
        public void UpdateNominalErrors(string nominalErrors, bool forceClearIfEmpty = false)
        {

            // With forceClearIfEmpty set, a null or whitespace input clears all errors. Otherwise
            // such input leaves the existing errors unchanged.
            if (forceClearIfEmpty)
            {
                // When NominalErrors is null, the concatenation starts with ",", so the split may
                // yield an empty first entry unless SplitByComma drops it.
                NominalErrors = nominalErrors.IsNullOrWhiteSpace() ? null :
                                        (NominalErrors + "," + nominalErrors)
                                            .SplitByComma()
                                            .Select(item => item.Trim())
                                            .Distinct()
                                            .JoinByComma();
                return;
            }

            NominalErrors = nominalErrors.IsNullOrWhiteSpace() ? NominalErrors :
                                    (NominalErrors + "," + nominalErrors)
                                        .SplitByComma()
                                        .Select(item => item.Trim())
                                        .Distinct()
                                        .JoinByComma();
        }

        /// <summary>
        /// Selecting a range also marks ranges as available for that tool. Any other tool type
        /// changes nothing.
        /// </summary>
        public void SetToolRangeSelected(MeasurementToolType measurementToolType)
        {
            if (measurementToolType == MeasurementToolType.Primary)
            {
                IsToolRangesAvailable = true;
                ToolRangeSelected = true;
            }
            else if (measurementToolType == MeasurementToolType.Secondary)
            {
                IsSecondaryToolRangesAvailable = true;
                ToolSecondaryRangeSelected = true;
            }
        }

        /// <summary>
        /// Only clears the selection flag; the availability flag stays true, so ranges remain
        /// marked as available.
        /// </summary>
        public void ResetToolRangeSelected(MeasurementToolType measurementToolType)
        {
            if (measurementToolType == MeasurementToolType.Primary)
            {
                ToolRangeSelected = false;
            }
            else if (measurementToolType == MeasurementToolType.Secondary)
            {
                ToolSecondaryRangeSelected = false;
            }
        }

        #endregion
    }
}
