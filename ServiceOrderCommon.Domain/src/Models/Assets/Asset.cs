/*
 * A physical asset: an instance of a catalog product placed at a site. It is identified by name,
 * serial number, tag, user and equipment id. Its attribute values and system-component links are
 * held as virtual collections.
 */
using Sydabex.Core.Lib;
using System.Collections.Generic;

namespace ServiceOrderCommon.Domain.Models.Assets
{
  public class Asset : BaseServiceOrderCommonEntity<int>
  {
    public int SiteId { get; set; }

    public virtual Companies.Site Site { get; set; }

    public int ProductId { get; set; }

    public virtual Catalog.Product Product { get; set; }

    public string AssetName { get; set; }

    public string AssetDescription { get; set; }

    public string SerialNumber { get; set; }

    public string AssetTag { get; set; }

    public string AssetUser { get; set; }

    public string EquipmentId { get; set; }

    public string LastSystemChangeReason { get; set; }

    public virtual ICollection<AssetAttribute> AssetAttributes { get; set; }

    public virtual ICollection<AssetSystemComponent> AssetSystemComponents { get; set; }
  }
}
