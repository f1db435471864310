/*
 * Base order row holding the order, client vendor, client company, vendor company, optional vendor
 * site, status and currency; the process view builds on it.
 */
using Sydabex.Core.Lib.Enums;

namespace ServiceOrderCommon.Storage.Repositories.Orders.Views.Order
{
  public class ServiceOrderStatusView
  {
    public int ServiceOrderId { get; set; }
    public int ClientVendorId { get; set; }
    public int ClientCompanyId { get; set; }
    public int VendorCompanyId { get; set; }
    public int? VendorSiteId { get; set; }
    public ServiceOrderStatus OrderStatus { get; set; }
    public int CurrencyId { get; set; }
  }
}
