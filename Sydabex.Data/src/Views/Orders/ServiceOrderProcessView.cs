/*
 * Extends ServiceOrderStatusView with internal and sponsorship flags, vendor and order numbering
 * details, and an item count.
 */
namespace Sydabex.Data.Views.Orders
{
    public class ServiceOrderProcessView : ServiceOrderStatusView
    {
        public bool Internal { get; set; }

        public bool ClientIsSponsored { get; set; }

        public bool VendorIsSponsored { get; set; }

        public string VendorCompanyName { get; set; }

        public string ProviderPhone { get; set; }

        public string CustomOrderNumber { get; set; }

        public int ServiceOrderNumber { get; set; }

        public int? ParentServiceOrderNumber { get; set; }

        public int ItemCount { get; set; }

        public int? VendorSiteId { get; set; }

        public int? VendorSiteCompanyId { get; set; }

        /// <summary>
        /// True when the vendor and client companies differ or Internal is set. For example, with
        /// both ids equal to 5 it is false unless Internal is true.
        /// </summary>
        public bool VendorIsSelected() => VendorCompanyId != ClientCompanyId || Internal;
    }
}
