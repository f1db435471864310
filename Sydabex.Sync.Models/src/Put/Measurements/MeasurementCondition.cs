/*
 * Holds the condition record for one service order item, with a sandbox flag and an optional
 * last-modified UTC time.
 */
using System;

namespace Sydabex.Sync.Models.Put.Measurements;

public sealed class MeasurementCondition : PutBase
{
    public int ServiceOrderItemId { get; set; }
    public bool IsSandbox { get; set; }
    public DateTime? LastModifiedOnUtc { get; set; }

}
