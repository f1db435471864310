using Sydabex.Core.Entity;
using Sydabex.Entities.Levels;
using Sydabex.Entities.Measurements;

namespace Sydabex.Entities.Schedules
{
    /// <summary>
    /// Represents an option for a segment of a work order.
    /// </summary>
    public class ServiceScheduleOption : BaseEntity
    {
        /// <summary>
        /// Join row linking one service option to one schedule segment.
        /// </summary>
        public int ServiceScheduleSegmentId { get; set; }
        public int ServiceOptionId { get; set; }

        // Navigation properties
        public virtual ServiceScheduleSegment ServiceScheduleSegment { get; set; }

        public virtual ServiceOption ServiceOption { get; set; }
    }
}
