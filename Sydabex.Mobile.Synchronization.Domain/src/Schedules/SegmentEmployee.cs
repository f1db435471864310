namespace Sydabex.Mobile.Synchronization.Domain.Models.Schedules
{
    using Sydabex.Core.Entity;

    /// <summary>
    /// Schedule Segments Employee
    /// </summary>
    public class SegmentEmployee : BaseEntity
    {
        /// <summary>
        /// Gets or sets the Service Schedule Segment Id
        /// </summary>
        public int ServiceScheduleSegmentId { get; set; }

        /// <summary>
        /// Gets or sets the Employee Id
        /// </summary>
        public int EmployeeId { get; set; }
    }
}
