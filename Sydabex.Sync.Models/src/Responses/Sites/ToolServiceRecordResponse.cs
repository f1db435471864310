/*
 * Pairs a tool with an asset service record by integer ids.
 */
namespace Sydabex.Sync.Models.Responses.Sites
{
    public sealed class ToolServiceRecordResponse : BaseResponse
    {
        public int      ToolId { get; set; }

        public int      AssetServiceRecordId { get; set; }
    }
}
