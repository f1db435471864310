/*
 * Holds an order item's vendor and client company ids, the order's status and each party's
 * sponsorship flag; implements IQueryView.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Orders.Items
{
    public class WorkOrderStatusView : IQueryView
    {
        public int ServiceOrderItemId { get; set; }

        public int VendorCompanyId { get; set; }

        public int ClientCompanyId { get; set; }

        public ServiceOrderStatus OrderStatus { get; set; }

        public bool ClientIsSponsored { get; set; }

        public bool VendorIsSponsored { get; set; }
    }
}
