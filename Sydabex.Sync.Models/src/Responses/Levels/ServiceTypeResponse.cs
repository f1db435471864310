/*
 * Links a service group to a category, with a deleted flag.
 */
namespace Sydabex.Sync.Models.Responses.Levels
{
    public sealed class ServiceTypeResponse : BaseResponse
    {
        public int ServiceGroupId { get; set; }
        public int CategoryId { get; set; }
        public bool IsDeleted { get; set; }
    }
}
