/*
 * Extends the order status view with internal and sponsorship flags, vendor display data, order
 * numbers, item count, and site and owner ids.
 */
namespace ServiceOrderCommon.Storage.Repositories.Orders.Views.Order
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
    
    public int? VendorSiteCompanyId { get; set; }
    public int? ClientSiteId { get; set; }

    public int? OwnerId { get; set; }

    /// <summary>
    /// True when the vendor company differs from the client company, or when the order is internal.
    /// For example, vendor 5 and client 5 with Internal false gives false; set Internal to true and
    /// it gives true.
    /// </summary>
    public bool VendorIsSelected() => this.VendorCompanyId != this.ClientCompanyId || this.Internal;
  }
}
