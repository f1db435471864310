/*
 * Descriptive row for one service level of a vendor company: its group, names, code, document
 * reference and the vendor specification selection flag.
 */
namespace ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Views
{
  public class ServiceLevelInfoView
  {
    public int ServiceLevelId { get; set; }
    public int VendorCompanyId { get; set; }
    public int ServiceGroupId { get; set; }
    public bool AllowVendorSelectSpecifications { get; set; }
    
    public string ServiceLevelName { get; set; }
    public string ServiceGroupName { get; set; }
    public string ServiceLevelCode { get; set; }
    public string DocumentNumber { get; set; }
    public string DocumentSection { get; set; }
  }
}
