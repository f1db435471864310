/*
 * Per order item, the asset and product with the chosen service group, type, pricing and agreement
 * link with its PO number. It also holds the service level's name, code, document reference,
 * standard groups and notes.
 */
namespace ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem
{
  public class ServiceOrderItemAssetLevelView
  {
    public int ServiceOrderItemId { get; set; }
    public int AssetId { get; set; }
    public int ProductId { get; set; }
    public int? ServiceGroupId { get; set; }
    public string ServiceType { get; set; }
    public int? ServicePricingId { get; set; }

    /// <summary>
    /// The agreement ids are nullable, so an item can carry no agreement link.
    /// </summary>
    public int? ServiceAgreementId { get; set; }
    public int? ServiceAgreementItemId { get; set; }
    public string PoNumber { get; set; }

    public int? ServiceLevelId { get; set; }
    public bool AllowVendorSelectSpecifications { get; set; }
    public string ServiceLevelName { get; set; }
    public string ServiceLevelCode { get; set; }
    public string DocumentNumber { get; set; }
    public string DocumentSection { get; set; }
    public int? AsFoundStandardGroupId { get; set; }
    public int? AsLeftStandardGroupId { get; set; }
    public string ServiceNotes { get; set; }
  }
}
