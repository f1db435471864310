/*
 * Declares asset attribute data access, adding one asynchronous query that reads attribute views
 * for a list of asset ids and a single attribute name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Models.Attributes;
using Sydabex.Core.Lib.Models.Attributes.AssetAttributes;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Products;
using Sydabex.Data.Persistence.BaseRepository;

namespace Sydabex.Data.Repositories.Interfaces.Assets
{
    public interface IAssetAttributeRepository : IRepository<AssetAttribute>
    {
        Task<List<AssetAttributeView>> GetAssetFallbackAttributeViewsAsync(List<int> assetIds, string attributeName);
    }
}
