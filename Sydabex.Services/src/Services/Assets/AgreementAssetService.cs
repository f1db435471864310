using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.Interfaces;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Entities.Assets;
using Sydabex.Services.Services.Assets.Interfaces;

namespace Sydabex.Services.Services.Assets
{
    /// <summary>
    /// Adds assets as components of the asset system an agreement item covers, so its service
    /// plans apply to them.
    /// </summary>
    internal sealed class AgreementAssetService : IAgreementAssetService
    {
        private readonly ISydabexContext _sydabexContext;
        private readonly IUnitOfWork _uow;

        public AgreementAssetService(ISydabexContext sydabexContext, IUnitOfWork uow)
        {
            _sydabexContext = sydabexContext;
            _uow = uow;
        }

        /// <summary>
        /// Nothing is added when the item is not one of the current company's agreements or covers
        /// no asset; assets already linked are skipped.
        /// </summary>
        public async Task AddAssetsToAgreementItemAsync(int serviceAgreementItemId, int[] assetIds)
        {
            var agreementItem = await _uow.ServiceAgreementItemRepository.GetValidatedServiceAgreementItemAsync(_sydabexContext.CompanyId, serviceAgreementItemId);
            var agreementAsset = agreementItem == null ? null : await _uow.ServiceAgreementItemRepository.GetAgreementAssetAsync(serviceAgreementItemId);

            if (agreementAsset == null)
            {
                return;
            }

            var linkedIds = await _uow.AssetSystemComponentRepository.GetChildrenIdsAsync(agreementAsset.Id);

            _uow.AssetSystemComponentRepository.AddRange(assetIds
                .Where(assetId => assetId != agreementAsset.Id && !linkedIds.Contains(assetId))
                .Distinct()
                .Select(assetId => AssetSystemComponent.Create(agreementAsset.Id, assetId)));

            await _uow.CompleteAsync();
        }
    }
}
