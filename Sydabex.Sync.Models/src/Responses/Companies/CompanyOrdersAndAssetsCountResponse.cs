/*
 * Reports asset and order counts with no company id attached.
 */
namespace Sydabex.Sync.Models.Responses.Companies
{
    public class CompanyOrdersAndAssetsCountResponse : BaseResponse
    {
        public int AssetsCount { get; set; }

        public int OrdersCount { get; set; }
    }
}
