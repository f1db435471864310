/*
 * Links one area id to one asset id on top of BaseResponse.
 */
namespace Sydabex.Sync.Models.Responses.Assets
{
    public sealed class AssetAreaResponse : BaseResponse
    {
        public int AreaId { get; set; }
        public int AssetId { get; set; }
    }
}
