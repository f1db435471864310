/*
 * Pairs an asset with an attribute id and that attribute's string value.
 */
namespace Sydabex.Sync.Models.Responses.Assets
{
    public sealed class AssetAttributeResponse : BaseResponse
    {
        public int AssetId { get; set; }
        public int AttributeId { get; set; }
        public string Value { get; set; }
    }
}
