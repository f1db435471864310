/*
 * Pairs an asset id with its service tag text.
 */
namespace Sydabex.Core.Shared.Models.Assets
{
    public class AssetServiceTagView
    {
        public int AssetId { get; set; }
        public string ServiceTag { get; set; }
    }
}
