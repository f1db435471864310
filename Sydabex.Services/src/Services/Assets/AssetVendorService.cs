/*
 * Links assets to client vendors and edits the vendor tag and notes on an existing link, saving
 * each change at once through the unit of work.
 */
namespace Sydabex.Services.Services.Assets
{
    using System;
    using System.Threading.Tasks;
    using Sydabex.Data.Persistence.Uow;
    using Sydabex.Entities.Assets;
    using Sydabex.Services.Services.Assets.Interfaces;

    internal sealed class AssetVendorService : IAssetVendorService
    {
        private readonly IUnitOfWork _uow;

        public AssetVendorService(IUnitOfWork uow)
        {
            _uow = uow;
        }

        /// <summary>
        /// Builds the link from the three ids and saves it within the same call.
        /// </summary>
        public async Task TryAssignAssetToVendorAsync(int assetId, int clientVendorId, int vendorSiteId)
        {
            var assetVendor = new AssetVendor
            {
                AssetId = assetId,
                VendorSiteId = vendorSiteId,
                ClientVendorId = clientVendorId
            };

            _uow.AssetVendorRepository.Add(assetVendor);
            await _uow.CompleteAsync();
        }

        public async Task UpdateServiceTagNotesAsync(int assetVendorId, string serviceTag, string serviceNotes)
        {
            // Finds the link by key directly through the repository's Source set.
            var item = await _uow.AssetVendorRepository.Source.FindAsync(assetVendorId);

            item.VendorTag = serviceTag;
            item.VendorNotes = serviceNotes;
            // The update time is stamped in UTC.
            item.UpdatedOnUtc = DateTime.UtcNow;

            await _uow.CompleteAsync();
        }
    }
}
