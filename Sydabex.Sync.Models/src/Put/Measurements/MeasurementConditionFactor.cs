/*
 * Holds one factor's value, unit and allowed range under a MeasurementCondition, linked by
 * MeasurementConditionId. The decimal? bounds stay null when unset, while FactorId is a
 * non-nullable enum that falls back to its zero value.
 */
using System;

namespace Sydabex.Sync.Models.Put.Measurements;

public sealed class MeasurementConditionFactor : PutBase
{
    public Core.Lib.Enums.EnvironmentFactors FactorId { get; set; }
    public string FactorName { get; set; }
    public decimal? FactorValue { get; set; }
    public string FactorUom { get; set; }
    public string ValidUom { get; set; }
    public decimal? ValidRangeMin { get; set; }
    public decimal? ValidRangeMax { get; set; }
    public decimal? Min { get; set; }
    public decimal? Max { get; set; }
    public decimal? Fluctuation { get; set; }
    public bool IsCalculated { get; set; }
    public DateTime? LastModifiedOnUtc { get; set; }
    public int MeasurementConditionId { get; set; }

}
