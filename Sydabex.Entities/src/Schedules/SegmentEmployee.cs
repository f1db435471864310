using Sydabex.Core.Entity;
using Sydabex.Entities.Companies;

namespace Sydabex.Entities.Schedules
{
    /// <summary>
    /// Represents an employee work order segment in the system.
    /// </summary>
    public class SegmentEmployee : BaseEntity
    {
        /// <summary>
        /// Join row assigning one employee to one schedule segment.
        /// </summary>
        public int ServiceScheduleSegmentId { get; set; }
        public int EmployeeId { get; set; }

        // Navigation properties
        public virtual ServiceScheduleSegment ServiceScheduleSegment { get; set; }

        public virtual Employee Employee { get; set; }
    }

}
