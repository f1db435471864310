/*
 * Holds one agreement item's scope, pricing, options, purchase order numbers and category
 * selections as settable properties, with no logic of its own.
 */
using System.Collections.Generic;

namespace ServiceOrderCommon.Storage.Repositories.Agreements.Views
{
  /// <summary>
  /// Agreement item with its scope, price and options. HourlyPrice is non-nullable here, unlike in
  /// AgreementPricingView.
  /// </summary>
  public sealed class AgreementSegmentView
  {
    public int ServiceAgreementId { get; set; }
    public int ServiceAgreementItemId { get; set; }

    public int? ServiceGroupId { get; set; }
    public int? ServiceLevelId { get; set; }
    public string ServiceLevelName { get; set; }
    public string ServiceLevelCode { get; set; }
    public bool? AllowVendorSelectSpecifications { get; set; }

    public int? ProductId { get; set; }
    public int? AssetId { get; set; }

    public int? ServicePricingId { get; set; }
    public decimal? SalePrice { get; set; }
    public decimal? ListPrice { get; set; }

    /// <summary>
    /// Starts null, and nothing here creates the list, so callers must set it before adding ids.
    /// </summary>
    public List<int> ServiceOptionIds { get; set; }

    public string ServiceGroupName { get; set; }

    public string ServiceAgreementPoNumber { get; set; }

    public bool HourlyPrice { get; set; }

    public string PONumber { get; set; }
    public string SecondaryPoNumber { get; set; }
    /// <summary>
    /// Also starts null; each entry pairs a category id with whether that category is checked.
    /// </summary>
    public CategoryView[] Categories { get; set; }

    public sealed class CategoryView
    {
      public int CategoryId { get; set; }
      public bool IsChecked { get; set; }
    }
  }
}
