/// System Namespaces
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Measurements;

public sealed class MeasurementPointResponse : BaseResponse
{
    /// <summary>
    /// LinkedMeasurementPointId is nullable, so a point with no link holds null rather than 0.
    /// </summary>
    public int? LinkedMeasurementPointId { get; set; }

    public HysteresisPoint HysteresisPoint { get; set; }

    public decimal? Hysteresis { get; set; }
    
    /// <summary>
    /// MeasurementNotTakenResult is a nullable enum that sits beside the free-text
    /// MeasurementNotTakenReason, and both stay null until set.
    /// </summary>
    public MeasurementNotTakenResult? MeasurementNotTakenResult { get; set; }

    public bool HideFromCertificate { get; set; }
    
    public string MeasurementNotTakenReason { get; set; }
    
    public string MuParameters { get; set; }
    
    public bool IsForeign { get; set; }
    
    public int MeasurementSetId { get; set; }
    
    /// <summary>
    /// Each range bound travels in three forms: a nullable decimal, a string and a formula string.
    /// Nothing in this type recomputes one from another, so code that changes one form must update
    /// the others itself.
    /// </summary>
    public decimal? RangeMin { get; set; }
    
    public string RangeMinString { get; set; }
    
    public string RangeMinFormula { get; set; }
    
    public decimal? RangeMax { get; set; }

    public string RangeMaxString { get; set; }

    public string RangeMaxFormula { get; set; }

    /// <summary>
    /// Marked Obsolete without the error flag, so code that still reads or writes
    /// UncertaintyBudgetId builds but gets a warning.
    /// </summary>
    [Obsolete]
    public int? UncertaintyBudgetId { get; set; }

    public ToleranceType ToleranceType { get; set; }

    public PrecisionType PrecisionType { get; set; }
    
    /// <summary>
    /// Readings and ChannelCount are plain ints that default to 0, while ChannelsType holds the
    /// multi-channel logic as an enum.
    /// </summary>
    public int Readings { get; set; }

    public MultipleChannelLogic ChannelsType { get; set; }

    public int ChannelCount { get; set; }
    
    public string SpecificationName { get; set; }
    
    public string ParameterName { get; set; }
    
    public string UnitOfMeasure { get; set; }
    
    public string DisplayFormat { get; set; }
    
    public int ParameterId { get; set; }

    public decimal? Precision { get; set; }

    public string PrecisionFormula { get; set; }

    /// <summary>
    /// Tolerance bounds also come as raw values, evaluated values and formula strings, the same
    /// pattern as the range and nominal fields. ToleranceErrors holds any messages as one string.
    /// </summary>
    public decimal? ToleranceMinimumRaw { get; set; }

    public decimal? ToleranceMaximumRaw { get; set; }

    public decimal? ToleranceMinimum { get; set; }

    public decimal? ToleranceMaximum { get; set; }

    public string ToleranceMaximumFormula { get; set; }

    public string ToleranceMinimumFormula { get; set; }

    public string ToleranceErrors { get; set; }
    
    public decimal? Resolution { get; set; }

    /// <summary>
    /// ResolutionCount is a non-nullable decimal, but ToolResolutionCount below is an int. Copying
    /// this value into that one needs an explicit cast that drops the fraction, so 2.5 becomes 2.
    /// </summary>
    public decimal ResolutionCount { get; set; }

    public decimal? ExpectedValue { get; set; }

    public decimal? OriginalExpectedValue { get; set; }

    public string ExpectedValueRaw { get; set; }

    public int? ExpectedValueDecimalPlaces { get; set; }

    public int? ToleranceDecimalPlaces { get; set; }

    public decimal? TestValue { get; set; }

    public decimal? BaseValue { get; set; }

    public decimal? Nominal { get; set; }

    public decimal? NominalRaw { get; set; }

    public string NominalErrors { get; set; }

    public string NominalString { get; set; }
    
    public int? DecimalPlaces { get; set; }
    
    /// <summary>
    /// The Tool fields repeat resolution, range, tolerance and uncertainty values next to the
    /// point's own values. They are stored separately, so the two sets can differ.
    /// </summary>
    public decimal? ToolResolution { get; set; }

    public int ToolResolutionCount { get; set; }

    public decimal? ToolRangeMin { get; set; }

    public decimal? ToolRangeMax { get; set; }

    public decimal? ToolToleranceMin { get; set; }

    public decimal? ToolToleranceMax { get; set; }

    public int? ToolRangeId { get; set; }

    public bool UseErrorCorrection { get; set; }

    public decimal? ToolUncertainty { get; set; }

    public ToleranceType ToolToleranceType { get; set; }
    public TransformationType TransformationType { get; set; }

    /// <summary>
    /// ToolRangeSelected and IsToolRangesAvailable, like their Secondary counterparts below, are
    /// independent flags. The type does not stop a range being marked selected when none is marked
    /// available.
    /// </summary>
    public bool ToolRangeSelected { get; set; }

    public bool IsToolRangesAvailable { get; set; }
    
    public int? MeasurementToolId { get; set; }

    public int? MeasurementAdditionalToolId { get; set; }
    
    public bool ToolSecondaryRangeSelected { get; set; }

    public bool IsSecondaryToolRangesAvailable { get; set; }
    
    public int? AssetRangeId { get; set; }

    public bool IsMultiTolerance { get; set; }

    public int DisplayOrder { get; set; }
    
    public decimal? ConversionMultiplier { get; set; }
    
    /// <summary>
    /// Written with its full namespace so it binds to the enum in Sydabex.Core.Lib.Enums, because
    /// the property has the same name as that type.
    /// </summary>
    public Sydabex.Core.Lib.Enums.MeasurementPointType MeasurementPointType { get; set; }
    
    /// <summary>
    /// ToolApplicationMode is a nullable enum, unlike ToleranceType and PrecisionType, so an unset
    /// value is null rather than the enum's zero value.
    /// </summary>
    public ToolApplicationMode? ToolApplicationMode { get; set; }
    
    public byte[] DataVersion { get; set; }
}
