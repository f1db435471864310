/*
 * Holds one extra tolerance for a measurement point, keyed by MeasurementPointId and numbered by
 * EvaluationOrder. Its minimum and maximum each come as a value, a Raw value and a formula, with
 * precision, decimal places and a resolution count beside them.
 */
using System;

namespace Sydabex.Sync.Models.Put.Measurements;

public sealed class MeasurementPointTolerance : PutBase
{
    public string AccuracyClass { get; set; }
    public int EvaluationOrder { get; set; }
    /// <summary>
    /// Non-nullable DateTime, so an unset value reads DateTime.MinValue, as does CreatedOnUtc.
    /// </summary>
    public DateTime UpdatedOnUtc { get; set; }
    public DateTime CreatedOnUtc { get; set; }
    /// <summary>
    /// A byte array, so assigning it stores a reference to the caller's array, not a copy.
    /// </summary>
    public byte[] DataVersion { get; set; }
    public decimal? Minimum { get; set; }
    public decimal? MinimumRaw { get; set; }
    public string MinimumFormula { get; set; }
    public decimal? Maximum { get; set; }
    public decimal? MaximumRaw { get; set; }
    public string MaximumFormula { get; set; }
    public int? DecimalPlaces { get; set; }
    public decimal? Precision { get; set; }
    public string PrecisionFormula { get; set; }
    public decimal ResolutionCount { get; set; }
    public int MeasurementPointId { get; set; }

}
