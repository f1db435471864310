/*
 * Holds a factor's last used value together with its unit and its last UTC modification time.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Service.Descriptors;

public sealed class RecentlyUsedFactorDescriptor
{
    public EnvironmentFactors FactorId { get; set; }
    public decimal? FactorValue { get; set; }
    public string FactorUom { get; set; }
    public DateTime? LastModifiedOnUtc { get; set; }
}
