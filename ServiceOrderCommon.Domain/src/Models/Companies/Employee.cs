/*
 * Links a customer record to a company as an employee. It adds subscription and office contact
 * details, an alias and an image URL, and keeps separate client and vendor signatures as raw
 * bytes.
 */
using Sydabex.Core.Lib;
namespace ServiceOrderCommon.Domain.Models.Companies
{
  public class Employee : BaseServiceOrderCommonEntity<int>
  {
    public int CustomerId { get; set; }
    public virtual Customer Customer { get; set; }
    public int CompanyId { get; set; }
    public string SubscriptionEmail { get; set; }
    public string SubscriptionPhone { get; set; }
    public string OfficePhone { get; set; }
    public string ImageUrl { get; set; }
    public string Alias { get; set; }
    public byte[] ClientSignature { get; set; }
    public byte[] VendorSignature { get; set; }
  }
}
