/*
 * A company with a name, optional shipping and billing addresses kept as nullable ids with
 * navigations, a currency, a grace period and a sponsored flag.
 */
using Sydabex.Core.Lib;
namespace ServiceOrderCommon.Domain.Models.Companies
{
  public class Company : BaseServiceOrderCommonEntity<int>
  {
    public string CompanyName { get; set; }
    public int? ShippingAddressId { get; set; }
    public virtual Address ShippingAddress { get; set; }
    public int? BillingAddressId { get; set; }
    public virtual Address BillingAddress { get; set; }
    public int CurrencyId { get; set; }
    public int GracePeriod { get; set; }
    public bool IsSponsored { get; set; }
  }
}
