/*
 * Holds the figures and outcome of one measurement as a property bag on a sealed PutBase subclass,
 * with no behavior. Several computed figures (Mean, Sd, Cv, Tur, Tar, Tol) come in groups: a
 * value, a Raw value, an Errors string and a decimal-places count, all nullable so an absent
 * figure stays null. Integer ids tie the row to its batch, point and service order item, and
 * optionally to tools, a condition and an uncertainty budget.
 */
using System;

namespace Sydabex.Sync.Models.Put.Measurements;

public sealed class Measurement : PutBase
{
    public string Values { get; set; }
    public int? ValuesDecimalPlaces { get; set; }
    public string ValuesErrors { get; set; }
    public double? Mean { get; set; }
    public int? MeanDecimalPlaces { get; set; }
    public double? MeanRaw { get; set; }
    public string MeanErrors { get; set; }
    /// <summary>
    /// Hysteresis is decimal? while the neighbouring figures are double?, so moving a value between
    /// them needs an explicit conversion in either direction.
    /// </summary>
    public decimal? Hysteresis { get; set; }
    public double? Sd { get; set; }
    public double? SdRaw { get; set; }
    public string SdErrors { get; set; }
    public int? SDDecimalPlaces { get; set; }
    public double? Range { get; set; }
    public double? Delta { get; set; }
    public double? Cv { get; set; }
    public double? CvRaw { get; set; }
    public string CvErrors { get; set; }
    public int? CVDecimalPlaces { get; set; }
    public double? Cmc { get; set; }
    public string CmcComments { get; set; }
    public double? Mu { get; set; }
    public double? Tur { get; set; }
    public double? TurRaw { get; set; }
    public string TurErrors { get; set; }
    public int? TURDecimalPlaces { get; set; }
    public double? Tar { get; set; }
    public double? TarRaw { get; set; }
    public string TarErrors { get; set; }
    public int? TARDecimalPlaces { get; set; }
    public double? Tol { get; set; }
    public double? TolRaw { get; set; }
    public string TolErrors { get; set; }
    public int? TOLDecimalPlaces { get; set; }
    public double? MaxValue { get; set; }
    public double? MinValue { get; set; }
    public double? Error { get; set; }
    public string DisplayUncertainty { get; set; }
    public double? CalculatedUncertainty { get; set; }
    public double? LabMu { get; set; }
    public Core.Lib.Enums.MeasurementResult Result { get; set; }
    public int? Channel { get; set; }
    /// <summary>
    /// A plain bool, so an object that never sets it reads as false.
    /// </summary>
    public bool LockUncertaintyBudget { get; set; }
    public int? UpdatedById { get; set; }
    public string UpdatedBy { get; set; }
    public DateTime? UpdatedOn { get; set; }
    /// <summary>
    /// MeasurementBatchId, MeasurementPointId and ServiceOrderItemId are non-nullable and read 0
    /// when unset, unlike the optional tool, condition and budget ids below, which stay null.
    /// </summary>
    public int MeasurementBatchId { get; set; }
    public int MeasurementPointId { get; set; }
    public int ServiceOrderItemId { get; set; }
    public int? MeasurementToolId { get; set; }
    public int? MeasurementAdditionalToolId { get; set; }
    public int? MeasurementConditionId { get; set; }
    public int? UncertaintyBudgetId { get; set; }
    public string AccuracyClass { get; set; }
    public decimal? AccuracyClassMin { get; set; }
    public decimal? AccuracyClassMax { get; set; }

    /// <summary>
    /// A flag indicating if the guard band calculation
    /// is valid.
    /// </summary>
    public bool? GuardBandIsValid { get; set; }

    /// <summary>
    /// A flag indicating the result of the guard band
    /// calculation.
    /// </summary>
    public bool? GuardBandResult { get; set; }

    /// <summary>
    /// The guard band result in text.
    /// </summary>
    public string GuardBandString { get; set; }

    /// <summary>
    /// The minimum guard band value.
    /// </summary>
    public decimal? GuardBandMin { get; set; }

    /// <summary>
    /// The maximum guard band value.
    /// </summary>
    public decimal? GuardBandMax { get; set; }

}
