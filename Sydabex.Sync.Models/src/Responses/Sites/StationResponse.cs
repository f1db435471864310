/*
 * Names and describes a station within an environment given by integer id.
 */
namespace Sydabex.Sync.Models.Responses.Sites
{
    public sealed class StationResponse : BaseResponse
    {
        public string   StationName { get; set; }

        public string   Description { get; set; }
        
        public int      EnvironmentId { get; set; }
    }
}
