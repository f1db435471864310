/*
 * Carries one measurement point's values, tolerance and precision settings, tool choices, nested
 * measurements and condition factors as plain settable properties with no validation. Its only
 * derived member is HasIsLimited, which combines the not-taken flag with the not-taken result.
 */
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Service.Descriptors.MeasurementForm;

/// <summary>
/// Holds the data of a single measurement point
/// </summary>
public sealed class UpdateMeasurementPointDescriptor
{
    /// <summary>
    /// Defaults to 0 when the caller never assigns it.
    /// </summary>
    public int MeasurementPointId { get; set; }

    /// <summary>
    /// Declared non-nullable but has no initializer, so it stays null until assigned.
    /// </summary>
    public string SpecificationName { get; set; }

    public string UnitOfMeasure { get; set; }

    public decimal? ExpectedValue { get; set; }

    public string? ExpectedValueRaw { get; set; }

    public decimal? BaseValue { get; set; }

    public decimal? TestValue { get; set; }

    public decimal? Nominal { get; set; }

    public decimal? RangeMin { get; set; }

    public decimal? RangeMax { get; set; }

    /// <summary>
    /// Each enum property defaults to the member whose value is 0 when left unset.
    /// </summary>
    public ToleranceType ToleranceType { get; set; }

    public ToleranceMode ToleranceMode { get; set; }

    public ToleranceUnit ToleranceUnit { get; set; }

    public PrecisionType PrecisionType { get; set; }

    public decimal? Precision { get; set; }

    public decimal? ToleranceMinimum { get; set; }

    public decimal? ToleranceMaximum { get; set; }

    public decimal? Resolution { get; set; }

    /// <summary>
    /// Not nullable, unlike Resolution, so it defaults to zero when absent.
    /// </summary>
    public decimal ResolutionCount { get; set; }

    public bool? IsAccredited { get; set; }

    public int? LinkedMeasurementPointId { get; set; }

    // Hysteresis
    public HysteresisPoint HysteresisPoint { get; set; }

    public SpecificationMode SpecificationMode { get; set; }

    public ToolApplicationMode ToolApplicationMode { get; set; }

    /// <summary>
    /// Nothing here keeps these ids consistent with PrimaryMeasurementTool and
    /// SecondaryMeasurementTool; each is set on its own.
    /// </summary>
    public int? MeasurementToolId { get; set; }

    public int? MeasurementAdditionalToolId { get; set; }

    /// <summary>
    /// Has no initializer, so callers enumerating it must handle null.
    /// </summary>
    public IEnumerable<UpdateMeasurementDescriptor> Measurements { get; set; }

    public IEnumerable<UpdateMeasurementConditionFactorDescriptor> MeasurementConditionFactors { get; set; }

    public UpdateMeasurementToolDescriptor PrimaryMeasurementTool { get; set; }

    public UpdateMeasurementToolDescriptor SecondaryMeasurementTool { get; set; }

    public string? MeasurementNotTakenReason { get; set; }

    public bool HideFromCertificate { get; set; }

    /// <summary>
    /// May hold Limited while IsMeasurementNotTaken is false; HasIsLimited then still returns
    /// false.
    /// </summary>
    public MeasurementNotTakenResult? MeasurementNotTakenResult { get; set; }

    public bool IsMeasurementNotTaken { get; set; }

    /// <summary>
    /// Both flags are required: a Limited result alone counts only when IsMeasurementNotTaken is
    /// set.
    /// </summary>
    public bool HasIsLimited => IsMeasurementNotTaken && MeasurementNotTakenResult is Sydabex.Core.Lib.Enums.MeasurementNotTakenResult.Limited;
}
