/*
 * Reports asset and order counts for one client company id.
 */
namespace Sydabex.Sync.Models.Responses.Clients
{
    public class ClientOrdersAndAssetsCountResponse : BaseResponse
    {
        public int AssetsCount { get; set; }

        public int OrdersCount { get; set; }

        public int ClientCompanyId { get; set; }
    }
}
