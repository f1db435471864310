namespace Sydabex.Mobile.Synchronization.Domain.Models.Schedules
{
    using Sydabex.Core.Entity;
    using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

    /// <summary>
    /// Service Schedule Option
    /// </summary>
    public class ServiceScheduleOption : BaseEntity
    {
        /// <summary>
        /// Gets or sets the Sevice Schedule Segment Id
        /// </summary>
        public int ServiceScheduleSegmentId { get; set; }

        /// <summary>
        /// Gets or sets the Sevice Option Id
        /// </summary>
        public int ServiceOptionId { get; set; }
    }
}
