/*
 * Links a system asset to one of its component assets, both Asset rows, and flags whether they are
 * serviced together.
 */
using Sydabex.Core.Lib;
namespace ServiceOrderCommon.Domain.Models.Assets
{
  public class AssetSystemComponent : BaseServiceOrderCommonEntity<int>
  {
    public int AssetSystemId { get; set; }
    public virtual Asset AssetSystem { get; set; }
    public int AssetComponentId { get; set; }
    public virtual Asset AssetComponent { get; set; }
    public bool IsServiceTogether { get; set; }
  }
}
