/*
 * Join entity between a schedule segment and a service option, holding both foreign keys and
 * navigations; the segment lists these rows in ServiceScheduleOptions.
 */
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;

namespace ServiceOrderCommon.Domain.Models.Schedules
{
    public class ServiceScheduleOption : BaseServiceOrderCommonEntity<int>
    {
        public int ServiceScheduleSegmentId { get; set; }

        public virtual ServiceScheduleSegment ServiceScheduleSegment { get; set; }

        public int ServiceOptionId { get; set; }

        public virtual ServiceOption ServiceOption { get; set; }
    }
}
