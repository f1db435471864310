/*
 * Carries one tolerance entry of a measurement point, referenced by MeasurementPointId, with
 * bounds held as value, raw value and formula.
 */
using System;
using Sydabex.Core.Entities;

namespace Sydabex.Sync.Models.Post.Measurements;

public sealed class MeasurementPointTolerance : PostBase, IVersionable, ICreatedOnUtc, IUpdatedOnUtc
{
    public string? AccuracyClass { get; set; }
    /// <summary>
    /// Plain int ordering the entries; it reads 0 when unset and nothing here keeps it unique per
    /// point.
    /// </summary>
    public int EvaluationOrder { get; set; }
    public DateTime UpdatedOnUtc { get; set; }
    public DateTime CreatedOnUtc { get; set; }
    public byte[] DataVersion { get; set; }
    public decimal? Minimum { get; set; }
    public decimal? MinimumRaw { get; set; }
    public string? MinimumFormula { get; set; }
    public decimal? Maximum { get; set; }
    public decimal? MaximumRaw { get; set; }
    public string? MaximumFormula { get; set; }
    public int? DecimalPlaces { get; set; }
    public decimal? Precision { get; set; }
    public string? PrecisionFormula { get; set; }
    public decimal ResolutionCount { get; set; }
    public int MeasurementPointId { get; set; }
}
