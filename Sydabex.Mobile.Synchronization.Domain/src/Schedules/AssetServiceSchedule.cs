namespace Sydabex.Mobile.Synchronization.Domain.Models.Schedules
{
    using System;
    using Sydabex.Core.Entity;
    using Sydabex.Database.Interfaces;

    /// <summary>
    /// Asset Schedule
    /// </summary>
    public class AssetServiceSchedule : BaseEntity, IDataVersion
    {
        /// <summary>
        /// Gets or sets AssetId
        /// </summary>
        public int AssetId { get; set; }

        /// <summary>
        /// Gets or sets ServiceScheduleId
        /// </summary>
        public int ServiceScheduleId { get; set; }

        /// <summary>
        /// Gets or sets InitialSegmentId
        /// </summary>
        public int? InitialSegmentId { get; set; }

        /// <summary>
        /// Gets or sets Initial Service Date
        /// </summary>
        public DateTime? InitialServiceDate { get; set; }

        /// <summary>
        /// Gets or sets DataVersion
        /// </summary>
        public byte[] DataVersion { get; set; }
        /// <summary>
        /// Gets or sets the Updated On Utc
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }
    }
}
