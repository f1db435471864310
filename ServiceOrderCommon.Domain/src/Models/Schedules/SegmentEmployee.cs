/*
 * Assigns an employee to a schedule segment; the segment is referenced by id only, the employee
 * also by navigation.
 */
using ServiceOrderCommon.Domain.Models.Companies;

namespace ServiceOrderCommon.Domain.Models.Schedules
{
    public class SegmentEmployee : BaseServiceOrderCommonEntity<int>
    {
        public int ServiceScheduleSegmentId { get; set; }
        public int EmployeeId { get; set; }
        public virtual Employee Employee { get; set; }
    }
}
