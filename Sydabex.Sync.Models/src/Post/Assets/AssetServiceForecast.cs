/*
 * Carries one forecast service date for an asset and schedule segment; its dates are non-nullable,
 * so unset ones read DateTime.MinValue.
 */
using System;

namespace Sydabex.Sync.Models.Post.Assets;

public class AssetServiceForecast : PostBase
{
    public int AssetId { get; set; }
    public int ServiceScheduleSegmentId { get; set; }
    public int? AssetServiceRecordId { get; set; }
    public DateTime NextServiceDate { get; set; }
    public DateTime DueTriggerDate { get; set; }
    public DateTime PastDueTriggerDate { get; set; }
    public DateTime CreatedOnUtc { get; set; }
}
