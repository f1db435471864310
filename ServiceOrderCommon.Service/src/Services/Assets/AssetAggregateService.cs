/*
 * Assigns assets to a client vendor by adding an AssetVendor row for each asset not yet assigned
 * to it, then commits once. Each guard returns quietly without saving.
 */
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Service.Services.Assets.Interfaces;
using ServiceOrderCommon.Storage.Persistence.Uow;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Service.Services.Assets
{
    public class AssetAggregateService : IAssetAggregateService
    {
        private readonly IOrderUnitOfWork _uow;

        public AssetAggregateService(IOrderUnitOfWork uow) => _uow = uow;

        /// <summary>
        /// Nothing is written when no ids are given, when the vendor view is missing, or when
        /// vendor and client are the same company. It also stops when every asset is already
        /// assigned or no vendor site can be found.
        /// </summary>
        public async Task TryAssignAssetsToVendorAsync(int[] assetIds, int clientVendorId, int? providerSiteId = null)
        {
            if (assetIds == null || !assetIds.Any())
                return;

            var vendorInfo = await _uow.ClientVendorRepository.GetClientVendorViewAsync(clientVendorId);

            if (vendorInfo == null || vendorInfo.VendorCompanyId == vendorInfo.ClientCompanyId)
                return;

            var notAssignedAssetIds = await _uow.AssetVendorRepository
                .GetNotAssignedAssetIdsAsync(assetIds, clientVendorId);

            if (!notAssignedAssetIds.Any())
                return;

            // An explicit providerSiteId wins. Otherwise the vendor company's first service-center
            // site is used, and if that lookup returns null, no rows are added.
            var vendorSiteId = providerSiteId
                ?? await _uow.SiteRepository.GetFirstServiceCenterSiteIdOrDefaultAsync(vendorInfo.VendorCompanyId);
            if (vendorSiteId == null)
                return;

            // All new rows share one vendor site and client vendor.
            var assetVendors = notAssignedAssetIds.Select(assetId => new AssetVendor
            {
                AssetId = assetId,
                VendorSiteId = vendorSiteId.Value,
                ClientVendorId = clientVendorId
            }).ToList();

            _uow.AssetVendorRepository.AddRange(assetVendors);
            await _uow.CompleteAsync(false);
        }
    }
}
