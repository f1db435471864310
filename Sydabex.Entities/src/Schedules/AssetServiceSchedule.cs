/*
 * Links one asset to one service schedule, with an optional starting segment and first service
 * date. It also carries row-version bytes and an update timestamp through IDataVersion and
 * IUpdatedOnUtc.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Entity;
using Sydabex.Database.Interfaces;
using System;

namespace Sydabex.Entities.Schedules
{
    public class AssetServiceSchedule : BaseEntity, IDataVersion, IUpdatedOnUtc
    {
        public int AssetId { get; set; }

        public int ServiceScheduleId { get; set; }

        /// <summary>
        /// Scalar key only. No segment navigation is declared here.
        /// </summary>
        public int? InitialSegmentId { get; set; }

        public DateTime? InitialServiceDate { get; set; }

        public byte[] DataVersion { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        // Navigation properties
        public virtual ServiceSchedule ServiceSchedule { get; set; }
    }
}
