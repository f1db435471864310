/*
 * Pairs a service schedule segment with an employee by integer ids.
 */
namespace Sydabex.Sync.Models.Responses.Schedules
{
    public sealed class SegmentEmployeeResponse : BaseResponse
    {
        public int ServiceScheduleSegmentId { get; set; }

        public int EmployeeId { get; set; }
    }
}
