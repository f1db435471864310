/*
 * Names a tool type with an optional category id.
 */
namespace Sydabex.Sync.Models.Responses.Commons
{
    public sealed class ToolTypeResponse : BaseResponse
    {
        public string ToolTypeName { get; set; }
        public int? CategoryId { get; set; }
    }
}
