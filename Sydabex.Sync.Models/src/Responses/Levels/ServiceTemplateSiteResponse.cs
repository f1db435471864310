/*
 * Links one service group id to one site id.
 */
namespace Sydabex.Sync.Models.Responses.Levels
{
    public class ServiceTemplateSiteResponse : BaseResponse
    {
        public int ServiceGroupId { get; set; }
        public int SiteId { get; set; }
    }
}
