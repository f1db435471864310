/*
 * Pairs a tool with an attribute id and that attribute's string value.
 */
namespace Sydabex.Sync.Models.Responses.Assets
{
    public sealed class ToolAttributeResponse : BaseResponse
    {
        public int ToolId { get; set; }
        public int AttributeId { get; set; }
        public string Value { get; set; }
    }
}
