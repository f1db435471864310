/*
 * Adds only a category name string to BaseResponse.
 */
namespace Sydabex.Sync.Models.Responses.Levels
{
    public sealed class ServiceCategoryResponse : BaseResponse
    {
        public string CategoryName { get; set; }
    }
}
