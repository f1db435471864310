/*
 * Provides asset lookups: searching a company's assets by prefix matches on identifiers, and
 * resolving the asset behind a service order item.
 */
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Domain.Models.Assets;
using MeasurementCommon.Domain.Models.Orders;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Assets.Interfaces;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Measurement.Storage.Repositories.Assets
{
    public class AssetRepository : BaseMeasurementRepository<Asset>, IAssetRepository
    {
        private readonly IMeasurementUnitOfWork _uow;
        public AssetRepository(MeasurementDbContext context, IMeasurementUnitOfWork uow) : base(context)
        {
            _uow = uow;
        }
        /// <summary>
        /// Scopes the search to assets whose site belongs to companyId, then adds a prefix filter
        /// for each identifier that was supplied. When no identifier passes its guard, every asset
        /// id in the company is returned.
        /// </summary>
        public async Task<List<int>> SearchAssetIdsAsync(int companyId, string serialNumber, string trimmedSerialNumber, string assetTag, string trimmedAssetTag, string equipmentId, string trimmedEquipmentId)
        {
            var query = Source.Where(item => item.Site.CompanyId == companyId);

            if (!string.IsNullOrWhiteSpace(serialNumber))
            {
                // Each filter accepts a match on either the raw or the trimmed form. For example,
                // " AB12" with trimmed "AB12" matches a stored "AB12-7" through the trimmed form.
                query = query.Where(item => item.SerialNumber.StartsWith(serialNumber) || item.SerialNumber.StartsWith(trimmedSerialNumber));
            }
            if (!string.IsNullOrWhiteSpace(trimmedAssetTag))
            {
                query = query.Where(item => item.AssetTag.StartsWith(assetTag) || item.AssetTag.StartsWith(trimmedAssetTag));
            }
            if (!string.IsNullOrWhiteSpace(equipmentId))
            {
                query = query.Where(item => item.EquipmentId.StartsWith(equipmentId) || item.EquipmentId.StartsWith(trimmedEquipmentId));
            }
            var assetIds = await query
                .Select(item => item.Id)
                .ToListAsync();

            return assetIds;
        }
        /// <summary>
        /// Follows the service order item to its asset service record and reads that record's
        /// AssetId. When no item has the given id, FirstOrDefaultAsync yields 0.
        /// </summary>
        public async Task<int> GetAssetIdByServiceOrderItemAsync(int serviceOrderItemId)
        {
            var assetId = await _uow.ServiceOrderItemRepository.Source
                .Where(item => item.Id == serviceOrderItemId)
                .Select(item => item.AssetServiceRecord.AssetId)
                .FirstOrDefaultAsync();

            return assetId;
        }
    }
}
