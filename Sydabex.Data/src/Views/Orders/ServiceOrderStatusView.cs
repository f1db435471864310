/*
 * Holds an order's id, client-vendor link, client and vendor company ids, status and currency;
 * ServiceOrderProcessView builds on these fields.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Data.Views.Orders
{
    public class ServiceOrderStatusView
    {
        public int ServiceOrderId { get; set; }

        public int ClientVendorId { get; set; }

        public int ClientCompanyId { get; set; }

        public int VendorCompanyId { get; set; }

        public ServiceOrderStatus OrderStatus { get; set; }

        public int CurrencyId { get; set; }
    }
}
