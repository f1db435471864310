/*
 * Gathers the values of one named attribute for a set of assets from two sources in a single
 * database query. Values stored on the asset itself are tagged Priority 1, and values the asset
 * inherits from its product are tagged Priority 2. The product branch reaches the asset and
 * product-attribute tables through repositories on the unit of work. The combined rows are loaded,
 * then handed to ToAssetAttributeViews to build the returned views.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

using Sydabex.Core.Lib.Models.Attributes;
using Sydabex.Core.Lib.Models.Attributes.AssetAttributes;

using Sydabex.Entities.Assets;
using Sydabex.Entities.Products;

using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;

using Sydabex.Data.Repositories.Interfaces.Assets;

namespace Sydabex.Data.Repositories.Assets
{
	internal sealed class AssetAttributeRepository : Repository<AssetAttribute>, IAssetAttributeRepository
	{
		/// <summary>
		/// Gives access to the asset and product-attribute repositories that the product fallback
		/// branch queries.
		/// </summary>
		private readonly IUnitOfWork _uow;

		public AssetAttributeRepository(IUnitOfWork uow, DatabaseContext context)
			: base(context)
		{
			_uow = uow;
		}

		public async Task<List<AssetAttributeView>> GetAssetFallbackAttributeViewsAsync(List<int> assetIds, string attributeName)
		{
			// Union has set semantics, so identical rows within a branch collapse, but rows from
			// the two branches never merge because their Priority differs; asset 5 with its own
			// value and a product value yields two rows, priority 1 and priority 2.
			var assetAttributeViewCollections =
				Source

				.Where(item => assetIds.Contains(item.AssetId))
				.Where(item => item.Attribute.Name == attributeName)

				.Select(item => new AttributeFallbackView
				{
					Priority = 1,
					Id = item.AssetId,
					AttributeValue = item.Value,
					AttributeName = item.Attribute.Name,
					AttributeId = item.AttributeId
				})

				.Union
				(
					_uow.AssetRepository.Source
						.Where(item => assetIds.Contains(item.Id))

						.Join
						(
							_uow.ProductAttributeRepository.Source.Where(item => item.Attribute.Name == attributeName)
							,
							asset => asset.ProductId,
							productAttribute => productAttribute.ProductId,

							(asset, productAttribute) => new
							{
								productAttribute,
								AssetId = asset.Id
							}
						)
						.Select(item => new AttributeFallbackView
						{
							Priority = 2,
							Id = item.AssetId,
							AttributeValue = item.productAttribute.Value,
							AttributeName = item.productAttribute.Attribute.Name,
							AttributeId = item.productAttribute.AttributeId
						})
				);

			// The whole union is sent to the database here as one query.
			var response = await assetAttributeViewCollections.ToListAsync();

			return response.ToAssetAttributeViews();
		}
	}
}
