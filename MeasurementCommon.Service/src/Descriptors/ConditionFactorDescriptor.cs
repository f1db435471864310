/*
 * Describes one environment factor keyed by EnvironmentFactors, with a nullable value, two pairs
 * of nullable bounds, two unit strings, a display name and the last UTC modification time.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Service.Descriptors;

public sealed class ConditionFactorDescriptor
{
    public EnvironmentFactors FactorId { get; set; }
    public decimal? FactorValue { get; set; }
    public decimal? Min { get; set; }
    public decimal? Max { get; set; }
    public string FactorName { get; set; }
    public string FactorUom { get; set; }
    public string ValidUom { get; set; }
    public decimal? ValidRangeMin { get; set; }
    public decimal? ValidRangeMax { get; set; }
    public DateTime? LastModifiedOnUtc { get; set; }
}
