/*
 * Declares data access for service agreement items on top of IRepository<ServiceAgreementItem>,
 * with five asynchronous lookups keyed by asset ids, an agreement and asset pair, a company id or
 * a single agreement item id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Views.Agreements;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Price;
using Sydabex.Data.Persistence.BaseRepository;

namespace Sydabex.Data.Repositories.Interfaces.Agreements
{
    public interface IServiceAgreementItemRepository : IRepository<ServiceAgreementItem>
    {
        /// <summary>
        /// Takes several asset ids but returns one nullable id, so callers must handle a null
        /// result.
        /// </summary>
        Task<int?> GetAgreementItemMasterTemplateIdAsync(int[] assetIds);

        Task<List<AgreementItemServicePlanView>> GetAgreementItemServicePlanViewsAsync(int serviceAgreementId, int assetId);

        Task<ServiceAgreementItem> GetValidatedServiceAgreementItemAsync(int companyId, int serviceAgreementItemId);

        Task<Asset> GetAgreementAssetAsync(int serviceAgreementItemId);

        Task<AgreementItemProductNamesView> GetProductNamesViewAsync(int serviceAgreementItemId);
    }
}
