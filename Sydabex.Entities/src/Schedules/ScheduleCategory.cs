using Sydabex.Core.Entities;
using Sydabex.Core.Entity;
using System;

namespace Sydabex.Entities.Schedules
{
    /// <summary>
    /// Represents a category assigned to a service schedule.
    /// Maps to SERVICE_SCHEDULE_CATEGORY in the legacy system.
    /// </summary>
    public class ScheduleCategory : BaseEntity, IUpdatedOnUtc, ICreatedOnUtc
    {
        /// <summary>
        /// Gets or sets the service schedule that owns this category.
        /// </summary>
        public int ServiceScheduleId { get; set; }

        /// <summary>
        /// Gets or sets the category identifier.
        /// </summary>
        public int CategoryId { get; set; }

        // Navigation properties

        /// <summary>
        /// Gets or sets the parent service schedule.
        /// </summary>
        public virtual ServiceSchedule ServiceSchedule { get; set; }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        public virtual Sydabex.Entities.Commons.Category Category { get; set; }

        /// <summary>
        /// Gets or sets when the record was last updated.
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }

        /// <summary>
        /// Gets or sets when the record was created.
        /// </summary>
        public DateTime CreatedOnUtc { get; set; }

        /// <summary>
        /// Creates a new schedule category association.
        /// </summary>
        public static ScheduleCategory Create(int serviceScheduleId, int categoryId)
        {
            // Timestamps are left at their defaults here.
            var entity = new ScheduleCategory
            {
                ServiceScheduleId = serviceScheduleId,
                CategoryId = categoryId
            };

            return entity;
        }
    }
}
