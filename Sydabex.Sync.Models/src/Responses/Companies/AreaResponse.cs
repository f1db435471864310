/*
 * Names an area under one classification id.
 */
namespace Sydabex.Sync.Models.Responses.Companies
{
    public sealed class AreaResponse : BaseResponse
    {
        public string AreaName { get; set; }
        public int ClassificationId { get; set; }
    }
}
