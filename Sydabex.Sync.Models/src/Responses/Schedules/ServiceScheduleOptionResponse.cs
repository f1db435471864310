/*
 * Pairs a service schedule segment with a service option by integer ids.
 */
namespace Sydabex.Sync.Models.Responses.Schedules
{
    public sealed class ServiceScheduleOptionResponse : BaseResponse
    {
        public int ServiceScheduleSegmentId { get; set; }

        public int ServiceOptionId { get; set; }
    }
}
