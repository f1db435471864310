/*
 * Returns one forecast of an asset's next service under a schedule segment. It has non-nullable
 * next-service, due and past-due trigger dates and an optional service record id.
 */
using System;

namespace Sydabex.Sync.Models.Responses.Assets
{
    public sealed class AssetServiceForecastResponse : BaseResponse
    {
        public int AssetId { get; set; }
        public int ServiceScheduleSegmentId { get; set; }
        public int? AssetServiceRecordId { get; set; }
        public DateTime NextServiceDate { get; set; }
        public DateTime DueTriggerDate { get; set; }
        public DateTime PastDueTriggerDate { get; set; }
        public DateTime CreatedOnUtc { get; set; }
    }
}
