/*
 * A priced line of an agreement. It is tied to its agreement by ServiceAgreementId and may also
 * point to a service group, an asset or a product. Its options are held as a virtual collection.
 */
using Sydabex.Core.Lib;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;
using System;
using System.Collections.Generic;
namespace ServiceOrderCommon.Domain.Models.Agreements
{
  public class ServiceAgreementItem : BaseServiceOrderCommonEntity<int>
  {
    public int ServiceAgreementId { get; set; }
    public int? ServiceGroupId { get; set; }
    public virtual ServiceGroup ServiceGroup { get; set; }
    public int? AssetId { get; set; }
    public int? ProductId { get; set; }
    /// <summary>
    /// The three prices are nullable and independent of each other, and no rule here relates sale,
    /// list and contract price.
    /// </summary>
    public Decimal? SalePrice { get; set; }
    public Decimal? ListPrice { get; set; }
    public Decimal? ContractPrice { get; set; }
    public bool HourlyPrice { get; set; }
    public virtual ICollection<ServiceAgreementOption> ServiceAgreementOptions { get; set; }
  }
}
