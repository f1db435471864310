/*
 * Service level details held for an asset and product, with group, standard groups, pricing and
 * agreement links. Segment options arrive packed in one string, which GetSegmentOptionIds unpacks.
 */
using System.Linq;
using Sydabex.Core.Lib.Extensions;

namespace ServiceOrderCommon.Storage.Repositories.Orders.Views.Order
{
  public class PreviousServiceLevelView
  {
    public int AssetId { get; set; }
    public int ProductId { get; set; }
    public int ServiceLevelId { get; set; }
    public bool AllowVendorSelectSpecifications { get; set; }
    public string ServiceLevelName { get; set; }
    public string ServiceLevelCode { get; set; }
    public string DocumentNumber { get; set; }
    public string DocumentSection { get; set; }
    public string SegmentOptions { get; set; }
    public int? ServiceGroupId { get; set; }
    public string ServiceGroupName { get; set; }
    public int? AsFoundStandardGroupId { get; set; }
    public int? AsLeftStandardGroupId { get; set; }

    public int? ServicePricingId { get; set; }

    public int? ServiceAgreementId { get; set; }
    public int? ServiceAgreementItemId { get; set; }

    /// <summary>
    /// Splits SegmentOptions on '|' and keeps, in order, the values of the parts whose
    /// TryParseNullableInt result is not null. So "4|7" yields the parts "4" and "7", each parsed
    /// in turn. A null SegmentOptions throws, because Split is called on it directly.
    /// </summary>
    public int[] GetSegmentOptionIds() 
    {
      return this.SegmentOptions.Split('|')
        .Select(item => item.TryParseNullableInt())
        .Where(item => item != null)
        .Select(item => item.Value)
        .ToArray();
    }
  }
}
