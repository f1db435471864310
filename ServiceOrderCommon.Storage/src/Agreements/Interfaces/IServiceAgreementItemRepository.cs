/*
 * Declares the read queries for service agreement items on top of the generic order repository.
 * Each query is asynchronous and returns a view type rather than an entity, covering an
 * agreement's segments, pricing rows, assets, asset ids and master agreement.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using ServiceOrderCommon.Domain.Models.Agreements;
using ServiceOrderCommon.Storage.Repositories.Agreements.Views;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;

namespace ServiceOrderCommon.Storage.Repositories.Agreements.Interfaces
{
  public interface IServiceAgreementItemRepository : IBaseOrderRepository<ServiceAgreementItem>
  {
    Task<List<AgreementSegmentView>> GetAgreementSegmentViewsAsync(int? serviceAgreementId);
    
    /// <summary>
    /// Batch form: it covers several agreements in one call and returns flat pricing rows. The ids
    /// are nullable, like the single agreement id taken by the segment and asset queries.
    /// </summary>
    Task<List<AgreementPricingView>> GetAgreementServiceOrderItemViewsAsync(List<int?> serviceAgreementIds);

    /// <summary>
    /// Finds the master agreement through an asset; the next method looks it up by agreement id and
    /// returns the same view.
    /// </summary>
    Task<MasterAgreementView> GetMasterAgreementViewByAssetAsync(int assetId);

    Task<MasterAgreementView> GetMasterAgreementViewAsync(int serviceAgreementId);

    Task<List<int>> GetAgreementAssetIdsAsync(int serviceAgreementId);

    Task<List<AgreementItemAssetView>> GetAgreementAssetViewsAsync(int? serviceAgreementId);

  }
}
