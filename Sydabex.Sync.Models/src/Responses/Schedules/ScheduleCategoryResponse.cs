/*
 * Pairs a service schedule with a category by their integer ids.
 */
namespace Sydabex.Sync.Models.Responses.Schedules
{
    public sealed class ScheduleCategoryResponse : BaseResponse
    {
        public int  ServiceScheduleId { get; set; }

        public int  CategoryId { get; set; }
    }
}
