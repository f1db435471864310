/*
 * Collects one named attribute for a set of assets from two places in a single database round
 * trip. Values set on the asset itself are tagged priority 1. Values set on the asset's product,
 * reached by joining assets to product attributes on ProductId, are tagged priority 2. Both row
 * sets are unioned, and the tagged rows are handed to ToAssetAttributeViews to build the result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Models.Attributes;
using Sydabex.Core.Lib.Models.Attributes.AssetAttributes;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Storage.Repositories.Assets.Interfaces;

namespace ServiceOrder.Storage.Repositories.Assets
{
    /// <summary>
    /// Repository for attributes stored directly on assets; the fallback to product attributes goes
    /// through other repositories and the context.
    /// </summary>
    public class AssetAttributeRepository : BaseOrderRepository<AssetAttribute>, IAssetAttributeRepository
    {
        /// <summary>
        /// Gives access to the asset repository's query source, which the second half of the union
        /// needs to reach assets and their products.
        /// </summary>
        private readonly ServiceOrderCommon.Storage.Persistence.Uow.IOrderUnitOfWork _uow;
        public AssetAttributeRepository(OrderDbContext context, ServiceOrderCommon.Storage.Persistence.Uow.IOrderUnitOfWork uow) : base(context)
        {
            _uow = uow;
        }

        // Proceso
        // Obtener los atributos con prioridad 1 => Asset
        // Obtener los atributos con prioridad 2 => Modelo
        // Com el Asset, Unir los resultados de ambos metodos
        public async Task<List<AssetAttributeView>> GetAssetFallbackAttributeViewsAsync(List<int> assetIds, string attributeName)
        {
            // The union is translated to SQL, where duplicate rows are removed. Because Priority
            // differs between the halves, an asset-level row never merges with a product-level
            // row. For example, asset 7 with its own value "A" and product value "B" yields (1, 7,
            // "A") and (2, 7, "B"). The join is an inner join, so an asset whose product lacks the
            // attribute contributes no priority 2 row.
            var assetJoin = await Source
                .Where(item => assetIds.Contains(item.AssetId))
                .Where(item => item.Attribute.Name == attributeName)
                .Select(item => new AttributeFallbackView
                {
                    Priority = 1,
                    Id = item.AssetId,
                    AttributeValue = item.Value,
                    AttributeName = item.Attribute.Name,
                    AttributeId = item.AttributeId,
                    IsService = item.Attribute.IsService
                })
                .Union(_uow.AssetRepository.Source
                    .Where(item => assetIds.Contains(item.Id))
                        .Join(Context.ProductAttributes.Where(item => item.Attribute.Name == attributeName),
                            asset => asset.ProductId, productAttribute => productAttribute.ProductId,
                            (asset, productAttribute) => new { productAttribute, AssetId = asset.Id })
                                .Select(item => new AttributeFallbackView
                                {
                                    Priority = 2,
                                    Id = item.AssetId,
                                    AttributeValue = item.productAttribute.Value,
                                    AttributeName = item.productAttribute.Attribute.Name,
                                    AttributeId = item.productAttribute.AttributeId,
                                    IsService = item.productAttribute.Attribute.IsService
                                }))
                .ToListAsync();

            // Only the materialised list is converted here; the querying has already finished.
            return assetJoin.ToAssetAttributeViews();
        }
    }
}
