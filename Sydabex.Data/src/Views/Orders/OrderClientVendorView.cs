/*
 * Carries an order's client-vendor link, its client and vendor company ids, and its currency id;
 * implements IQueryView.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Orders
{
    public sealed class OrderClientVendorView : IQueryView
    {
        public int ServiceOrderId { get; set; }

        public int ClientVendorId { get; set; }

        public int ClientCompanyId { get; set; }

        public int VendorCompanyId { get; set; }

        public int CurrencyId { get; set; }
    }
}
