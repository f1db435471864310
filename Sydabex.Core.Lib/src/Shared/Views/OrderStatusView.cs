/*
 * Combines an order's status with its client and vendor company ids and whether each company is
 * sponsored.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Shared.Views
{
    public class OrderStatusView
    {
        public int ClientCompanyId { get; set; }
        public int VendorCompanyId { get; set; }
        public bool VendorIsSponsored { get; set; }
        public bool ClientIsSponsored { get; set; }
        public ServiceOrderStatus OrderStatus { get; set; }
    }
}
