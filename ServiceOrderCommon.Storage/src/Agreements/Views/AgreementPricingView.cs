/*
 * Flat pricing row for an agreement with optional group, level, product, asset and pricing ids. It
 * carries three nullable prices, a nullable hourly flag and a list of option ids.
 */
using System.Collections.Generic;

namespace ServiceOrderCommon.Storage.Repositories.Agreements.Views
{
  public sealed class AgreementPricingView
  {
    public int? ServiceGroupId { get; set; }
    public int? ServiceLevelId { get; set; }
    public int? ProductId { get; set; }
    public int? AssetId { get; set; }
    public int? ServicePricingId { get; set; }

    public decimal? ContractPrice { get; set; }
    public decimal? ListPrice { get; set; }
    public decimal? SalePrice { get; set; }
    public bool? HourlyPrice { get; set; }

    public List<int> ServiceOptionIds { get; set; }
  }
}
