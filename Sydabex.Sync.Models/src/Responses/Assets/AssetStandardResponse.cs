/*
 * Links one asset to one standard by their integer ids.
 */
namespace Sydabex.Sync.Models.Responses.Assets
{
    public sealed class AssetStandardResponse : BaseResponse
    {
        public int AssetId { get; set; }
        public int StandardId { get; set; }
    }
}
