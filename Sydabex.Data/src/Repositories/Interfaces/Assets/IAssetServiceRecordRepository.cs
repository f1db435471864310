/*
 * Declares asset service record data access over IRepository<AssetServiceRecord>, reading a flag,
 * certificate, next-service, info views and a service date for one record id, and due views for an
 * array of record ids.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.AssetServiceRecords;
using Sydabex.Entities.Assets;
using Sydabex.Core.Shared.Views;
using Sydabex.Data.Views.Assets;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Assets
{
    public interface IAssetServiceRecordRepository : IRepository<AssetServiceRecord>
    {
        Task<bool> GetAssetServiceRecordForwardNextServiceAsync(int assetServiceRecordId);

        Task<AssetServiceRecordCertificateView> GetAssetServiceRecordCertificateViewAsync(int assetServiceRecordId);

        /// <summary>
        /// Both this view and the service date below are declared nullable, so callers must handle
        /// absent values.
        /// </summary>
        Task<AssetNextServiceView?> GetAssetNextServiceViewAsync(int assetServiceRecordId);

        Task<List<AssetServiceRecordDueView>> GetAssetServiceRecordDueViewsAsync(int[] assetServiceRecordIds);

        Task<AssetServiceRecordInfoView> GetAssetServiceRecordInfoViewAsync(int assetServiceRecordId);

        Task<DateTime?> GetServiceDateAsync(int assetServiceRecordId);
    }
}
