/*
 * Holds an asset id and an optional From/To time window, all three set together through Create.
 */
using System;

namespace MeasurementCommon.Service.Descriptors;

public sealed class MeasurementRecordDescriptor
{
    public int AssetId { get; private set; }
    public DateTime? From { get; private set; }
    public DateTime? To { get; private set; }
    /// <summary>
    /// The setters are private, so once Create returns, the three values cannot be changed from
    /// outside the class.
    /// </summary>
    public static MeasurementRecordDescriptor Create(int assetId, DateTime? from, DateTime? to)
    {
        return new MeasurementRecordDescriptor { AssetId = assetId, From = from, To = to };
    }
}
