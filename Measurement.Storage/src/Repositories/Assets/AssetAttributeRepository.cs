/*
 * Runs Entity Framework queries that collect attribute values for one asset from two sources:
 * values stored on the asset itself, and values stored on the product the asset belongs to. Both
 * queries project into AttributeFallbackView rows tagged with a Priority of 1 or 2. They are
 * combined into a single database query and then converted into AttributeView objects. All lookups
 * go through the unit of work's repositories rather than this repository's own Source.
 */
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Domain.Models.Assets;
using MeasurementCommon.Domain.Models.Attributes;
using MeasurementCommon.Domain.Models.Orders;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Assets.Interfaces;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Models.Attributes;
using Sydabex.Core.Lib.Models.Uncertainty;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Measurement.Storage.Repositories.Assets
{
    public class AssetAttributeRepository : BaseMeasurementRepository<AssetAttribute>, IAssetAttributeRepository
    {
        private readonly IMeasurementUnitOfWork _uow;
        public AssetAttributeRepository(IMeasurementUnitOfWork uow, MeasurementDbContext context) : base(context)
        {
            _uow = uow;
        }
        /// <summary>
        /// Returns views for the named attributes only. An empty attributes list makes both
        /// Contains filters match nothing, so the result is empty.
        /// </summary>
        public async Task<List<AttributeView>> GetAssetFallbackAttributeViewsAsync(int assetId, List<string> attributes)
        {
            // Asset-level values are tagged Priority 1. Id carries the asset id so these rows line
            // up with the product-level rows below.
            var assetAttributes = _uow.AssetAttributeRepository.Source
                .Where(item => item.AssetId == assetId)
                .Where(item => attributes.Contains(item.Attribute.Name))
                .Select(item => new AttributeFallbackView
                {
                    Priority = 1,
                    AttributeName = item.Attribute.Name,
                    AttributeValue = item.Value,
                    Id = item.AssetId,
                    AttributeId = item.AttributeId
                });

            // Filters to the single asset. It serves only as the left side of the join, which
            // supplies that asset's ProductId.
            var assets = _uow.AssetRepository.Source
                .Where(item => item.Id == assetId);

            var productAttributes = _uow.ProductAttributeRepository.Source
                .Where(item => attributes.Contains(item.Attribute.Name));

            // Keeps product attribute values whose ProductId equals the asset's ProductId, tagged
            // Priority 2. For asset 7 with ProductId 3, each requested attribute defined on
            // product 3 gives one row with Id 7.
            var assetProductAttributes = assets
                .Join(productAttributes, asset => asset.ProductId, productAttribute => productAttribute.ProductId, (asset, productAttribute) => new { asset, productAttribute })
                .Select(item => new AttributeFallbackView()
                {
                    Priority = 2,
                    AttributeName = item.productAttribute.Attribute.Name,
                    AttributeValue = item.productAttribute.Value,
                    Id = item.asset.Id,
                    AttributeId = item.productAttribute.AttributeId
                });

            // The union runs as one query and removes only rows equal in every field. An attribute
            // set on both the asset and its product differs in Priority, so it yields two rows,
            // one per source.
            var fallbackAttributes = await assetAttributes
                .Union(assetProductAttributes)
                .ToListAsync();

            var attributeViews = fallbackAttributes.ToUncertaintyAttributeViews();
            return attributeViews;
        }
    }
}
