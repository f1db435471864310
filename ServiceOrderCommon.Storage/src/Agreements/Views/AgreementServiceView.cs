/*
 * Flat view of one agreement item's service: its group, level, pricing, prices, options and the
 * agreement's PO number, with two derived members that settle the effective price.
 */
using System.Collections.Generic;

namespace ServiceOrderCommon.Storage.Repositories.Agreements.Views
{
  public sealed class AgreementServiceView
  {
    public int ServiceAgreementId { get; set; }
    public int ServiceAgreementItemId { get; set; }

    
    public int? ServicePricingId { get; set; }
    public int? ServiceGroupId { get; set; }
    public string ServiceGroupName { get; set; }
    
    public int? ServiceLevelId { get; set; }
    public string ServiceLevelName { get; set; }
    public string ServiceLevelCode { get; set; }
    public bool? AllowVendorSelectSpecifications { get; set; }

    public decimal? SalePrice { get; set; }
    public decimal? ListPrice { get; set; }

    public List<int> ServiceOptionIds { get; set; }

    /// <summary>
    /// The sale price wins over the list price. For example, SalePrice null and ListPrice 120 gives
    /// 120; SalePrice 100 and ListPrice 120 gives 100; both null gives null.
    /// </summary>
    public decimal? Price => this.SalePrice ?? this.ListPrice;
    /// <summary>
    /// True when either price is set, because Price is null only when both are null.
    /// </summary>
    public bool AgreementPriceExist => this.Price != null;

    public string ServiceAgreementPoNumber { get; set; }

    public bool HourlyPrice { get; set; }
  }
}
