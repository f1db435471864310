/*
 * Answers read-only questions about assets, including their site, child assets serviced together
 * with them, item details with optional vendor data, vendor service tags and root product
 * category. Each method builds a single query over the asset source. Vendor data comes from the
 * asset vendor repository reached through the unit of work, so these queries rely on that
 * repository's source.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Shared.Models.Assets;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Storage.Repositories.Assets.Interfaces;

namespace ServiceOrder.Storage.Repositories.Assets
{
    public class AssetRepository : BaseOrderRepository<Asset>, IAssetRepository
    {
        /// <summary>
        /// Holds the unit of work, used to reach the asset vendor repository's query source for the
        /// joins below.
        /// </summary>
        private readonly ServiceOrderCommon.Storage.Persistence.Uow.IOrderUnitOfWork _uow;
        public AssetRepository(OrderDbContext context, ServiceOrderCommon.Storage.Persistence.Uow.IOrderUnitOfWork uow) : base(context)
        {
            _uow = uow;
        }

        /// <summary>
        /// Returns 0 rather than failing when no asset has the id, since the default of int is 0.
        /// </summary>
        public async Task<int> GetSiteIdAsync(int assetId) =>
            await Source.Where(item => item.Id == assetId).Select(item => item.SiteId).FirstOrDefaultAsync();

        /// <summary>
        /// Selects assets that have at least one system component pointing at one of the given
        /// systems with IsServiceTogether set. Each matching asset appears once, because the filter
        /// uses Any instead of a join. An empty input yields an empty array.
        /// </summary>
        public async Task<int[]> GetIncludingToOrderChildAssetIdsAsync(int[] assetIds) =>
            await Source
                .Where(item => item.AssetSystemComponents
                    .Any(component => assetIds.Contains(component.AssetSystemId) && component.IsServiceTogether))
                .Select(item => item.Id)
                .ToArrayAsync();

        /// <summary>
        /// A null companyId skips the site company filter. GroupJoin, SelectMany and DefaultIfEmpty
        /// form a left join, so an asset with no vendor row for this client vendor still appears,
        /// with VendorTag null. The cast to int? lets VendorSiteId become null in that case. An
        /// asset with two vendor rows for the client vendor appears twice.
        /// </summary>
        public Task<List<AssetItemView>> GetAssetItemViewsAsync(int[] assetIds, int? companyId = null,
            int? clientVendorId = null) =>
            (companyId == null ? Source : Source.Where(item => item.Site.CompanyId == companyId))
            .Where(item => assetIds.Contains(item.Id))
            .GroupJoin(_uow.AssetVendorRepository.Source.Where(item => item.ClientVendorId == clientVendorId),
                asset => asset.Id, assetVendor => assetVendor.AssetId,
                (asset, assetVendorJoin) => new { asset, assetVendorJoin })
            .SelectMany(h => h.assetVendorJoin.DefaultIfEmpty(), (h, assetVendor) => new
            AssetItemView
            {
                AssetId = h.asset.Id,
                SiteId = h.asset.SiteId,
                AssetTag = h.asset.AssetTag,
                AssetUser = h.asset.AssetUser,
                AssetDescription = h.asset.AssetDescription,
                AssetName = h.asset.AssetName,
                SerialNumber = h.asset.SerialNumber,
                ManufacturerPartNumber = h.asset.Product.ManufacturerPartNumber,
                ProductId = h.asset.ProductId,
                VendorTag = assetVendor.VendorTag,
                VendorSiteId = (int?)assetVendor.VendorSiteId
            }).ToListAsync();

        /// <summary>
        /// This is an inner join. Assets with no vendor row under the vendor company are left out,
        /// and an asset with several such rows yields one entry per row.
        /// </summary>
        public Task<List<AssetServiceTagView>> GetAssetServiceTagViewListAsync(List<int> assetIds,
            int vendorCompanyId) =>
            Source
                .Where(item => assetIds.Contains(item.Id))
                .Join(_uow.AssetVendorRepository.Source.Where(item => item.ClientVendor.VendorCompanyId == vendorCompanyId),
                    asset => asset.Id, assetVendor => assetVendor.AssetId,
                    (asset, assetVendor) => new AssetServiceTagView
                    {
                        AssetId = asset.Id,
                        ServiceTag = assetVendor.VendorTag,
                    })
                .ToListAsync();

        /// <summary>
        /// Falls back to the product's own category when its category has no root. For example,
        /// category 12 with no RootCategoryId gives 12, and with RootCategoryId 3 gives 3. An
        /// unknown asset gives 0.
        /// </summary>
        public Task<int> GetRootCategoryIdAsync(int assetId) =>
            Source.Where(item => item.Id == assetId)
                .Select(item => item.Product.Category.RootCategoryId ?? item.Product.CategoryId)
                .FirstOrDefaultAsync();
    }
}
