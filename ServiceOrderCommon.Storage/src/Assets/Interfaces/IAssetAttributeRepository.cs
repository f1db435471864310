/*
 * Generic order repository for asset attributes, plus one batch query for the fallback attribute
 * views of a list of asset ids under one attribute name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Sydabex.Core.Lib.Models.Attributes.AssetAttributes;
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;

namespace ServiceOrderCommon.Storage.Repositories.Assets.Interfaces
{
  public interface IAssetAttributeRepository : IBaseOrderRepository<AssetAttribute>
  {
    Task<List<AssetAttributeView>> GetAssetFallbackAttributeViewsAsync(List<int> assetIds, string attributeName);
  }
}
