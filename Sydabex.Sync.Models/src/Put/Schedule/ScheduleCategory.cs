/*
 * Links a service schedule to a category by id. Unlike the sealed Put models, this class can be
 * subclassed.
 */
namespace Sydabex.Sync.Models.Put.Schedule
{
    public class ScheduleCategory : PutBase
    {
        public int ServiceScheduleId { get; set; }
        public int CategoryId { get; set; }
    }
}
