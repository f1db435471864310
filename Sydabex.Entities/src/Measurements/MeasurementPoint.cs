/*
 * Represents one point to be measured within a measurement set: its parameter and unit,
 * specification range, tolerance and precision limits with their raw and formula forms, expected
 * and nominal values, the tools used and the measurements recorded. Tolerances and per-tool ranges
 * live in child MeasurementPointTolerance and MeasurementPointToolRange rows, and a point can link
 * to another point. The reset methods each clear a different group of fields, and the update
 * methods set values one group at a time. CreateCopy and CreateTolerancesCopy build copies for
 * reuse.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.ValueObjects;
using Sydabex.Database.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Assets;
using Sydabex.Core.Lib.Extensions;

namespace Sydabex.Entities.Measurements;

public class MeasurementPoint : BaseEntity, IDataVersion, ILogDeleted, ILocallyAdded, IUpdatedOnUtc
{
    public int? LinkedMeasurementPointId { get; set; }
    public virtual MeasurementPoint LinkedMeasurementPoint { get; set; }
    public HysteresisPoint HysteresisPoint { get; set; }
    public MeasurementNotTakenResult? MeasurementNotTakenResult { get; set; }
    public bool HideFromCertificate { get; set; }
    public string MeasurementNotTakenReason { get; set; }
    public bool IsForeign { get; set; }
    public int MeasurementSetId { get; set; }

    public virtual MeasurementSet MeasurementSet { get; set; }

    [Obsolete("This property will be removed.")]
    public int? UncertaintyBudgetId { get; set; }
    public string MuParameters { get; set; }

    public int ParameterId { get; set; }
    public virtual Parameter Parameter { get; set; }

    public decimal? RangeMin { get; set; }
    public string RangeMinString { get; set; }
    /// <summary>
    /// If the evaluation occurs via formula, this property shows the formula.
    /// </summary>
    public string RangeMinFormula { get; set; }
    public decimal? RangeMax { get; set; }
    public string RangeMaxString { get; set; }
    /// <summary>
    /// If the evaluation occurs via formula, this property shows the formula.
    /// </summary>
    public string RangeMaxFormula { get; set; }

    public ToleranceType ToleranceType { get; set; }
    public PrecisionType PrecisionType { get; set; }
    public SpecificationMode SpecificationMode { get; set; }
    public ToleranceMode ToleranceMode { get; set; }
    public ToleranceUnit ToleranceUnit { get; set; }

    public int Readings { get; set; }
    public MultipleChannelLogic ChannelsType { get; set; }
    public int ChannelCount { get; set; }

    public string SpecificationName { get; set; }
    public string ParameterName { get; set; }
    public string UnitOfMeasure { get; set; }

    /// <summary>
    /// ##.##
    /// </summary>
    public string DisplayFormat { get; set; }

    public decimal? Resolution { get; set; }
    public decimal? ExpectedValue { get; set; }
    public decimal? OriginalExpectedValue { get; set; }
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
    
    public int? MeasurementToolId { get; set; }
    public virtual MeasurementTool MeasurementTool { get; set; }

    public int? MeasurementAdditionalToolId { get; set; }
    public virtual MeasurementTool MeasurementAdditionalTool { get; set; }
    public bool IsToolRangesAvailable { get; set; }
    public bool IsSecondaryToolRangesAvailable { get; set; }
    public bool ToolRangeSelected { get; set; }
    public bool ToolSecondaryRangeSelected { get; set; }

    [Obsolete]
    public int? ToolRangeId { get; set; }
    [Obsolete]
    public virtual ToolRange ToolRange { get; set; }
    [Obsolete]
    public decimal? ToolResolution { get; set; }
    [Obsolete]
    public decimal? ToolRangeMin { get; set; }
    [Obsolete]
    public decimal? ToolRangeMax { get; set; }
    [Obsolete]
    public decimal? ToolToleranceMin { get; set; }
    [Obsolete]
    public decimal? ToolToleranceMax { get; set; }
    [Obsolete]
    public decimal? ToolPrecision { get; set; }
    [Obsolete]
    public decimal ToolResolutionCount { get; set; }
    [Obsolete]
    public string ToolPrecisionFormula { get; set; }
    [Obsolete]
    public decimal? ToolUncertainty { get; set; }
    [Obsolete]
    public ToleranceType ToolToleranceType { get; set; }
    [Obsolete]
    public ToleranceMode ToolToleranceMode { get; set; }
    [Obsolete]
    public ToleranceUnit ToolToleranceUnit { get; set; }
    [Obsolete]
    public bool UseErrorCorrection { get; set; }
    [Obsolete]
    public TransformationType TransformationType { get; set; }

    public bool IsMultiTolerance { get; set; }

    public int? AssetRangeId { get; set; }
    public virtual ToolRange AssetRange { get; set; }
    public int DisplayOrder { get; set; }
    public decimal? ConversionMultiplier { get; set; }
    public DateTime CreatedOnUtc { get; set; }
    public DateTime UpdatedOnUtc { get; set; }
    public byte[] DataVersion { get; set; }

    public decimal? ToleranceMinimumRaw { get; set; }
    public decimal? ToleranceMaximumRaw { get; set; }
    public string ToleranceErrors { get; set; }
    public int? ToleranceDecimalPlaces { get; set; }
    public decimal? ToleranceRangeMinimum { get; set; }
    public decimal? ToleranceRangeMaximum { get; set; }
    public decimal? ToleranceMinimum { get; set; }
    public decimal? ToleranceMaximum { get; set; }
    public decimal? Precision { get; set; }
    public decimal ResolutionCount { get; set; }
    public string PrecisionFormula { get; set; }

    /// <summary>
    /// If the evaluation occurs via formula, this property shows the formula.
    /// </summary>
    public string ToleranceMaximumFormula { get; set; }
    /// <summary>
    /// If the evaluation occurs via formula, this property shows the formula.
    /// </summary>
    public string ToleranceMinimumFormula { get; set; }
    public string ToleranceFormulaError { get; set; }

    public MeasurementPointType MeasurementPointType { get; set; }
    public bool? IsAccredited { get; set; }

    public virtual ICollection<Measurement> Measurements { get; set; }
    public virtual ICollection<MeasurementPointTolerance> MeasurementPointTolerances { get; set; }
    public virtual ICollection<MeasurementPointToolRange> MeasurementPointToolRanges { get; set; }
    /// <summary>
    /// Checks exactly the three fields that ResetNotTakenInformation clears. It returns true right
    /// after that call and false once SetNotTakenInformation records anything, even a hide flag
    /// alone.
    /// </summary>
    public bool IsNotTakenInformationReset()
    {
        return !MeasurementNotTakenResult.HasValue &&
            !HideFromCertificate &&
            MeasurementNotTakenReason == null;
    }

    public void ResetNotTakenInformation()
    {
        MeasurementNotTakenReason = null;
        MeasurementNotTakenResult = null;
        HideFromCertificate = false;
    }

    /// <summary>
    /// Clears the not-taken result and reason but leaves HideFromCertificate as it is, so
    /// IsNotTakenInformationReset can still return false afterwards. Specification values are kept
    /// here; ResetSpecifications clears those separately.
    /// </summary>
    public void ResetMeasurementData()
    {
        MeasurementNotTakenResult = null;
        MeasurementNotTakenReason = null;

        MuParameters = null;

        // The tool-range fields reset here live on the point itself; rows in
        // MeasurementPointToolRanges are left untouched.
        ToolRangeId = null;
        ToolResolution = null;
        ToolRangeMin = null;
        ToolRangeMax = null;
        ToolUncertainty = null;
        ToolToleranceType = ToleranceType.None;

        ToolRangeSelected = false;
        IsToolRangesAvailable = false;
        UseErrorCorrection = false;

        TransformationType = TransformationType.None;

    }

    /// <summary>
    /// Clears the tolerance, precision, range and nominal values, and sets ResolutionCount back to
    /// 1 rather than 0. String and formula companions such as RangeMinString, NominalString and
    /// ToleranceMinimumFormula keep their values. So do SpecificationMode, ToleranceMode and
    /// ToleranceUnit.
    /// </summary>
    public void ResetSpecifications()
    {
        ToleranceType = ToleranceType.None;
        PrecisionType = PrecisionType.None;

        RangeMin = null;
        RangeMax = null;
        SpecificationName = null;
        Resolution = null;
        ToleranceMinimum = null;
        ToleranceMaximum = null;
        Precision = null;
        ResolutionCount = 1;
        Nominal = null;
    }

    /// <summary>
    /// Writes all three not-taken fields together. Even with a null reason,
    /// IsNotTakenInformationReset then returns false, because the result has a value.
    /// </summary>
    public void SetNotTakenInformation(MeasurementNotTakenResult result, bool hideFromCertificate, string reason)
    {
        HideFromCertificate = hideFromCertificate;
        MeasurementNotTakenResult = result;
        MeasurementNotTakenReason = reason;
    }

    /// <summary>
    /// Returns what ComposeDeletionInfo on the base class builds for the type name
    /// MeasurementPoint.
    /// </summary>
    public string GetDeleteInfo()
    {
        return ComposeDeletionInfo(nameof(MeasurementPoint));
    }

    /// <summary>
    /// Starts from CloneProperties, which is asked to skip navigation properties unless
    /// cloneNavigationProperties is true. Id then goes back to 0 so the copy carries no key, and
    /// DataVersion is cleared so no row version is carried over. Foreign key ids such as
    /// MeasurementSetId and ParameterId are kept, so the copy still refers to the same set and
    /// parameter unless the caller changes them.
    /// </summary>
    public MeasurementPoint CreateCopy(bool clonePrimaryKey = false, bool cloneRowVersion = false, bool cloneNavigationProperties = false, bool cloneTolerances = false)
    {
        MeasurementPoint measurementPoint = this.CloneProperties(excludeNavigationProperties: !cloneNavigationProperties);
        if (!clonePrimaryKey)
        {
            measurementPoint.Id = default;
        }

        if (!cloneRowVersion)
        {
            measurementPoint.DataVersion = null;
        }

        // Nulls these four references explicitly, in addition to the exclusion requested from
        // CloneProperties.
        if (!cloneNavigationProperties)
        {
            measurementPoint.MeasurementSet = null;
            measurementPoint.Parameter = null;
            measurementPoint.ToolRange = null;
            measurementPoint.Measurements = null;
        }

        return measurementPoint;
    }

    /// <summary>
    /// Maps each tolerance through CloneProperties(true) into a new list. The Select call throws
    /// ArgumentNullException if MeasurementPointTolerances is null.
    /// </summary>
    public List<MeasurementPointTolerance> CreateTolerancesCopy()
    {
        return MeasurementPointTolerances.Select(tolerance => tolerance.CloneProperties(true)).ToList();
    }

    /// <summary>
    /// Sets ExpectedValue together with BaseValue and TestValue; the one-argument overload below
    /// changes only ExpectedValue.
    /// </summary>
    public void UpdateExpectedValue(decimal? expectedValue, decimal? baseValue, decimal? testValue)
    {
        ExpectedValue = expectedValue;
        BaseValue = baseValue;
        TestValue = testValue;
    }

    public void UpdateNominal(decimal? nominal)
    {
        Nominal = nominal;
    }

    public void UpdateSpecificationName(string specificationName)
    {
        SpecificationName = specificationName;
    }

    public void UpdateExpectedValueRaw(string expectedValueRaw)
    {
        ExpectedValueRaw = expectedValueRaw;
    }

    public void UpdateExpectedValue(decimal? expectedValue)
    {
        ExpectedValue = expectedValue;
    }

    /// <summary>
    /// Shares BaseValue and TestValue with the three-argument UpdateExpectedValue, so whichever of
    /// the two is called last decides those two fields.
    /// </summary>
    public void UpdateOriginalExpectedValue(decimal? originalExpectedValue, decimal? baseValue, decimal? testValue)
    {
        OriginalExpectedValue = originalExpectedValue;
        BaseValue = baseValue;
        TestValue = testValue;
    }

    public bool IsLocallyAdded { get; set; }
}
