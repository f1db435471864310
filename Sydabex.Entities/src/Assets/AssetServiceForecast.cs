/*
 * Records a projected next service for one asset under one schedule segment, with the dates at
 * which it counts as due and past due, and a creation time for ICreatedOnUtc.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Entity;
using Sydabex.Entities.Schedules;
using System;

namespace Sydabex.Entities.Assets
{
    public class AssetServiceForecast : BaseEntity, ICreatedOnUtc
    {
        public int AssetId { get; set; }

        public int ServiceScheduleSegmentId { get; set; }

        /// <summary>
        /// Nullable, so a forecast can exist before any service record is tied to it.
        /// </summary>
        public int? AssetServiceRecordId { get; set; }

        public DateTime NextServiceDate { get; set; }

        public DateTime DueTriggerDate { get; set; }

        public DateTime PastDueTriggerDate { get; set; }

        public DateTime CreatedOnUtc { get; set; }

        public virtual ServiceScheduleSegment ServiceScheduleSegment { get; set; }

        public virtual Asset Asset { get; set; }

        public virtual AssetServiceRecord AssetServiceRecord { get; set; }
    }
}
