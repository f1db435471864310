namespace Sydabex.Mobile.Synchronization.Domain.Models.Schedules
{
    using System;

    using Sydabex.Core.Entities;
    using Sydabex.Core.Entity;
    using Sydabex.Mobile.Synchronization.Domain.Models.Commons;

    /// <summary>
    /// Service Schedule Categories
    /// </summary>
    public class ScheduleCategory : BaseEntity, IUpdatedOnUtc, ICreatedOnUtc
    {
        /// <summary>
        /// Gets or sets the Service Schedule Id that this category belongs to
        /// </summary>
        public int ServiceScheduleId { get; set; }

        /// <summary>
        /// Gets or sets the Category Id 
        /// </summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// Gets or sets the Service Schedule
        /// </summary>
        public virtual ServiceSchedule ServiceSchedule { get; set; }

        /// <summary>
        /// Gets or sets the Category
        /// </summary>
        public virtual Category Category { get; set; }

        /// <summary>
        /// Gets or sets the Updated On Utc
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }

        /// <summary>
        /// Gets or sets the Created On Utc
        /// </summary>
        public DateTime CreatedOnUtc { get; set; }
    }
}
