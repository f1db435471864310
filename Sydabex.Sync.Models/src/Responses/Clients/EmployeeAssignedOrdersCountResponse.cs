/*
 * Reports an order count for one client company id.
 */
namespace Sydabex.Sync.Models.Responses.Clients
{
    public class EmployeeAssignedOrdersCountResponse : BaseResponse
    {
        public int OrdersCount { get; set; }

        public int ClientCompanyId { get; set; }
    }
}
