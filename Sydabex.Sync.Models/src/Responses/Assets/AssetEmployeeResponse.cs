/*
 * Links one asset to one employee by their integer ids.
 */
namespace Sydabex.Sync.Models.Responses.Assets
{
    public sealed class AssetEmployeeResponse : BaseResponse
    {
        public int AssetId { get; set; }
        public int EmployeeId { get; set; }
    }
}
