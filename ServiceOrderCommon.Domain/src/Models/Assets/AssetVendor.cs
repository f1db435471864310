/*
 * Ties an asset to a vendor through a client-vendor relationship. It also names the vendor site
 * and a vendor tag for the asset, with creation and update times.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Lib;
using ServiceOrderCommon.Domain.Models.Clients;
using System;
namespace ServiceOrderCommon.Domain.Models.Assets
{
  public class AssetVendor : BaseServiceOrderCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata
  {
    public int AssetId { get; set; }
    public int VendorSiteId { get; set; }
    public int ClientVendorId { get; set; }
    public virtual ClientVendor ClientVendor { get; set; }
    public string VendorTag { get; set; }
    public DateTime UpdatedOnUtc { get; set; }
    public DateTime CreatedOnUtc { get; set; }
    /// <summary>
    /// Metadata gives the asset id and then the client-vendor id, so asset 12 under relationship 3
    /// gives "12|3".
    /// </summary>
    public string GetMetadata() => string.Format("{0}|{1}", this.AssetId, this.ClientVendorId);
  }
}
