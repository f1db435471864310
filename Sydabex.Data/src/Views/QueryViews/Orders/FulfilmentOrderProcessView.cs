/*
 * Extends the shared fulfilment order fields with the client-vendor link, client and vendor
 * company ids, internal and sponsorship flags, vendor name and phone, the custom order number, and
 * item counts.
 */
using System.Diagnostics.CodeAnalysis;
using Sydabex.Data.Views.Orders;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.QueryViews.Orders
{
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public sealed class FulfilmentOrderProcessView : FulfilmentOrderBaseView, IQueryView
    {
        public int ClientVendorId { get; set; }

        public int ClientCompanyId { get; set; }

        public int VendorCompanyId { get; set; }

        public bool Internal { get; set; }

        public bool ClientIsSponsored { get; set; }

        public string VendorCompanyName { get; set; }

        public string VendorPhone { get; set; }

        public string CustomOrderNumber { get; set; }

        /// <summary>
        /// Nullable, unlike ItemCount, so the highest item number can be absent while the count
        /// still holds a value.
        /// </summary>
        public int? MaxOrderItemNumber { get; set; }

        public int ItemCount { get; set; }
    }
}
