/*
 * Covers client asset queries and asset service record updates. It lists client assets by search
 * text, builds asset info and service views, creates assets from an AddAssetDescriptor, and
 * changes a record's schedule segment or next service.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Views.Assets;
using Sydabex.Entities.Assets;
using Sydabex.Services.Descriptors.Assets;
using Sydabex.Services.Models;

namespace Sydabex.Services.Services.Assets.Interfaces
{
    public interface IAssetService
    {
        Task<List<ClientAssetView>> GetClientAssetViewsAsync(int clientCompanyId, string search);

        Task<List<ClientAssetView>> GetClientAssetAgreementViewsAsync(int clientCompanyId, string search);

        Task<AssetServiceRecordUpdateModel> UpdateAsrSegmentAsync(int assetServiceRecordId, int? serviceScheduleSegmentId);

        Task<Asset> CreateNewAssetAsync(AddAssetDescriptor addAssetDescriptor);

        Task<AssetInfoBlock> GetAssetInfoBlockViewAsync(int assetId);

        /// <summary>
        /// Takes an array of service order item ids, so one call covers several order items.
        /// </summary>
        Task UpdateAsrNextServiceByServiceOrderItemsAsync(int[] serviceOrderItemIds);

        Task<List<AssetServiceView>> GetAssetServiceViewsAsync(int serviceOrderItemId);

        Task<bool> GetAssetServiceRecordForwardNextServiceAsync(int assetServiceRecordId);

        /// <summary>
        /// Returns one view rather than a list, for a master agreement within a client company.
        /// </summary>
        Task<ClientAssetView> GetMasterAgreemntAssetViewAsync(int masterAgreementId, int clientCompanyId);
    }
}
