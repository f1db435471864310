/*
 * Reads and deletes measurement batches: existence checks, ownership checks, small projections,
 * full object graphs for update, and a history of standards used before for the same asset and
 * client. Most methods query the inherited Source set through Entity Framework Core LINQ. A few go
 * through the injected unit of work instead, to start from order items or measurements, or to run
 * raw SQL. Single-id lookups differ on a missing batch: FirstAsync calls throw, while
 * FirstOrDefaultAsync calls return null or 0. Deletion only marks loaded batches for removal
 * through the base class.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Models.Measurements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MeasurementCommon.Storage.Repositories.Orders.Views;
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Domain.Models.Orders;

namespace Measurement.Storage.Repositories.Measurements
{
    /// <summary>
    /// Most queries build on the inherited Source, so a new query should compose on it or on
    /// GetEntityAsSource in the same way.
    /// </summary>
    public class MeasurementBatchRepository : BaseMeasurementRepository<MeasurementCommon.Domain.Models.Measurements.MeasurementBatch>, IMeasurementBatchRepository
    {
        /// <summary>
        /// Gives access to the sibling repositories for order items, measurements and batches, and
        /// to the raw SQL query used by GetMeasurementBatchModelAsync.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;

        public MeasurementBatchRepository(IMeasurementUnitOfWork uow, MeasurementDbContext context) : base(context)
        {
            _uow = uow;
        }

        public async Task<bool> IsMeasurementBatchExistAsync(int serviceOrderItemId, MeasurementBatchType batchType)
        {
            // Both sides are cast to int so the enum values are compared by their numbers. An item
            // may have several batches, but the result is true as soon as one of them has the
            // requested type.
            return await _uow.MeasurementBatchRepository.Source.Where(item => item.ServiceOrderItemId == serviceOrderItemId).Where(item => (int)item.BatchType == (int)batchType).AnyAsync();
        }

        public async Task<(int serviceOrderItemId, int serviceOrderId, MeasurementBatchType batchType)> GetMeasurementBatchInfoAsync(int measurementBatchId)
        {
            // FirstAsync throws if no batch has this id, so callers must pass an existing id. The
            // projection reads the order id through the ServiceOrderItem navigation, so only the
            // needed columns are fetched.
            var info = await Source.Where(item => item.Id == measurementBatchId)
              .Select(item => new { item.ServiceOrderItemId, item.ServiceOrderItem.ServiceOrderId, item.BatchType })
              .FirstAsync();
            return (info.ServiceOrderItemId, info.ServiceOrderId, info.BatchType);
        }

        public async Task<ChangeSpecificationView> GetChangeSpecificationViewAsync(int measurementBatchId)
        {
            // Copies the standard fields stored on the batch itself and the batch type. Like the
            // method above, it throws when the id is unknown.
            return await Source.Where(item => item.Id == measurementBatchId)
              .Select(item => new ChangeSpecificationView
              {
                  ServiceOrderItemId = item.ServiceOrderItemId,
                  StandardId = item.StandardId,
                  StandardTitle = item.StandardTitle,
                  StandardSubtitle = item.StandardSubtitle,
                  StandardGroup = item.StandardGroup,
                  BatchType = item.BatchType
              })
              .FirstAsync();
        }

        public async Task<List<BatchAvailabilityView>> GetBatchAvailabilitiesAsync(IEnumerable<int> serviceOrderItemIds)
        {
            // Starts from the order items rather than the batches, so every matching item yields
            // one row. An item with no batches gets false for both flags, and an id with no item
            // is simply absent from the list.
            return await _uow.ServiceOrderItemRepository.Source.Where(item => serviceOrderItemIds.Contains(item.Id))
              .Select(item => new BatchAvailabilityView
              {
                  ServiceOrderItemId = item.Id,
                  AsFoundExist = item.MeasurementBatches.Any(batch => batch.BatchType == MeasurementBatchType.AsFound),
                  AsLeftExist = item.MeasurementBatches.Any(batch => batch.BatchType == MeasurementBatchType.AsLeft)
              })
              .ToListAsync();
        }

        public async Task<bool> IsMeasurementBatchValidAsync(int companyId, int[] measurementBatchIds)
        {
            // Returns true when none of the requested batches belongs to an order whose
            // client-vendor pair lacks companyId on both the vendor and the client side. Ids that
            // match no batch are ignored, so an empty array or unknown ids give true.
            return !await Source.Where(item => measurementBatchIds.Contains(item.Id))
              .AnyAsync(item => item.ServiceOrderItem.ServiceOrder.ClientVendor.VendorCompanyId != companyId && item.ServiceOrderItem.ServiceOrder.ClientVendor.ClientCompanyId != companyId);
        }

        public async Task<List<MeasurementCommon.Domain.Models.Measurements.MeasurementBatch>> GetMeasurementBatchesAsync(int[] measurementBatchIds)
        {
            return await Source.Where(item => measurementBatchIds.Contains(item.Id)).ToListAsync();
        }

        public async Task<List<DeleteBatchView>> GetDeleteBatchViewsAsync(int[] measurementBatchIds)
        {
            return await Source.Where(item => measurementBatchIds.Contains(item.Id))
              .Select(item => new DeleteBatchView
              {
                  ServiceOrderItemId = item.ServiceOrderItemId,
                  ServiceOrderId = item.ServiceOrderItem.ServiceOrderId,
                  BatchType = item.BatchType
              })
              .ToListAsync();
        }

        public async Task<DeleteBatchView> GetDeleteBatchViewAsync(int measurementBatchId)
        {
            // Unlike the array version, a missing batch gives null here instead of an empty list.
            return await Source.Where(item => item.Id == measurementBatchId)
              .Select(item => new DeleteBatchView
              {
                  ServiceOrderItemId = item.ServiceOrderItemId,
                  ServiceOrderId = item.ServiceOrderItem.ServiceOrderId,
                  BatchType = item.BatchType
              })
              .FirstOrDefaultAsync();
        }

        public async Task<int> GetAssetIdByBatchAsync(int measurementBatchId)
        {
            // FirstOrDefaultAsync yields 0 when the batch is not found, so 0 means "no asset" to
            // callers.
            return await Source.Where(item => item.Id == measurementBatchId).Select(item =>
                  item.ServiceOrderItem.AssetServiceRecord.AssetId)
              .FirstOrDefaultAsync();
        }

        public async Task<int> GetVendorCompanyIdAsync(int measurementBatchId)
        {
            // Throws if the batch does not exist. The vendor id is read through the order's
            // client-vendor pair.
            return await Source.Where(item => item.Id == measurementBatchId).Select(item =>
                  item.ServiceOrderItem.ServiceOrder.ClientVendor.VendorCompanyId)
              .FirstAsync();
        }

        public async Task<int> GetServiceOrderItemIdAsync(int measurementBatchId)
        {
            return await Source.Where(item => item.Id == measurementBatchId).Select(item => item.ServiceOrderItemId)
              .FirstAsync();
        }

        public async Task<List<MeasurementBatchResultView>> GetAllMeasurementBatchResultViewsAsync(int[] measurementBatchIds)
        {
            // Queries measurements, not batches, so each returned row is one channel reading
            // tagged with its batch id. The channel filter drops readings on channels above the
            // point's current count. For example, a point with ChannelCount 2 and stored channels
            // 1, 2 and 3 returns only channels 1 and 2.
            return await _uow.MeasurementRepository.Source
              .Where(item => measurementBatchIds.Contains(item.MeasurementBatchId))
              .Where(item => item.Channel <= item.MeasurementPoint.ChannelCount)
              .Select(item => new MeasurementBatchResultView
              {
                  MeasurementBatchId = item.MeasurementBatchId,
                  Channel = item.Channel,
                  ChannelCount = item.MeasurementPoint.ChannelCount,
                  Result = item.Result,
                  Readings = item.MeasurementPoint.Readings,
                  MeasurementPointId = item.MeasurementPoint.Id,
                  MeasurementSetId = item.MeasurementPoint.MeasurementSetId,
                  MultipleChannelLogic = item.MeasurementPoint.ChannelsType,
                  CustomFieldResult = item.MeasurementPoint.MeasurementSet.CustomFieldResult,
                  AllowCustomFieldPassFail = item.MeasurementPoint.MeasurementSet.AllowCustomFieldPassFail
              })
              .ToListAsync();
        }

        public async Task<List<MeasurementCommon.Domain.Models.Measurements.MeasurementBatch>> GetMeasurementBatchesByItemsAsync(IEnumerable<int> serviceOrderItemIds, bool onlyNotServiced = false)
        {
            // The filter is composed lazily, and the optional condition is added before the single
            // round trip to the database.
            var query = Source.Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId));

            if (onlyNotServiced)
            {
                // Keeps only batches whose result is still the enum's zero value.
                query = query.Where(item => item.BatchResult == 0);
            }

            return await query.ToListAsync();
        }
        public async Task<int[]> GetMeasurementBatchIdsAsync(int serviceOrderItemId)
        {
            return await Source.Where(item => item.ServiceOrderItemId == serviceOrderItemId)
              .Select(item => item.Id)
              .ToArrayAsync();
        }

        /// <summary>
        /// Returns the task directly instead of awaiting it. It gives the same result as the
        /// single-item overload, merged across all the given items.
        /// </summary>
        public Task<int[]> GetMeasurementBatchIdsAsync(List<int> serviceOrderItemIds)
        {
            return Source.Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId))
                .Select(item => item.Id)
                .ToArrayAsync();
        }

        public async Task<int[]> GetMeasurementBatchIdsNotServicedAsync(IEnumerable<int> serviceOrderItemIds)
        {
            // Same zero-result filter as the onlyNotServiced option above, but it returns only the
            // ids.
            return await Source.Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId))
              .Where(item => item.BatchResult == 0)
              .Select(item => item.Id)
              .ToArrayAsync();
        }

        public async Task<int[]> GetServiceOrderItemIdsByMeasurementBatchesAsync(IEnumerable<int> measurementBatchIds)
        {
            // Distinct collapses items that own several batches. For example, an AsFound and an
            // AsLeft batch on item 7 give a single 7.
            return await Source.Where(item => measurementBatchIds.Contains(item.Id))
              .Select(item => item.ServiceOrderItemId)
              .Distinct()
              .ToArrayAsync();
        }

        public async Task<int> GetMeasurementBatchIdByServiceOrderItemAsync(int serviceOrderItemId,
          MeasurementBatchType batchType)
        {
            // Returns 0 when the item has no batch of this type. The ids are database keys, so
            // callers can treat 0 as "not found".
            return await Source.Where(item => item.ServiceOrderItemId == serviceOrderItemId)
              .Where(item => (int)item.BatchType == (int)batchType)
              .Select(item => item.Id).FirstOrDefaultAsync();
        }

        public async Task<MeasurementBatchModel> GetMeasurementBatchModelAsync(int measurementBatchId)
        {
          // Raw SQL with a named parameter. The inner joins drop the row if the order item has no
          // asset service record or asset. The left join keeps the row when no employee commenced
          // the batch, and the three name columns are then null. The column aliases must match the
          // property names of MeasurementBatchModel for the mapping to work.
          const string query = @"
SELECT m.Id, 
m.BatchResult, 
m.BatchType, 
s.WorkStatus, 
m.StandardId, 
m.StandardSubtitle, 
m.StandardGroup, 
m.StandardTitle, 
m.ServiceOrderItemId, 
m.CommencedById, 
asset.Id as AssetId,
e.CustomerFirstName AS CommencedByFirstName, 
e.CustomerLastName AS CommencedByLastName, 
e.Alias AS CommencedByAlias
FROM MeasurementBatch AS m
INNER JOIN ServiceOrderItem AS s ON m.ServiceOrderItemId = s.Id
JOIN AssetServiceRecord AS asr ON asr.Id = s.AssetServiceRecordId
JOIN Asset AS asset ON Asset.Id = asr.AssetId
LEFT JOIN Employee AS e ON m.CommencedById = e.Id
WHERE m.Id = @MeasurementBatchId
LIMIT 1";
          return await _uow.QueryFirstAsync<MeasurementBatchModel>(query, new {MeasurementBatchId = measurementBatchId});
        }

        public async Task<MeasurementBatchResult> GetMeasurementBatchResultAsync(int measurementBatchId)
        {
            // Reads one column of a single batch through the base helper and throws when the id is
            // unknown.
            return await GetEntityAsSource(measurementBatchId)
              .Select(item => item.BatchResult)
              .FirstAsync();
        }

        public async Task<MeasurementBatchType> GetMeasurementBatchTypeAsync(int measurementBatchId)
        {
            return await GetEntityAsSource(measurementBatchId)
              .Select(item => item.BatchType)
              .FirstAsync();
        }

        /// <summary>
        /// Batches of the same asset and client from other orders that have a standard applied,
        /// newest first.
        /// </summary>
        private IQueryable<PreviouslyUsedSpecificationView> GetPreviouslyUsedSpecificationsQuery(int clientVendorId, int assetId, int currentServiceOrderId)
        {
            // Returns an unexecuted query, so the public overloads can add more filters and Take
            // before it runs. Only batches with a standard are kept, and the current order is left
            // out. CreatedOnUtc descending puts the newest first. SpecificationCount counts the
            // measurement points across all sets of the batch.
            return Source
              .Where(item => item.StandardId != null)
              .Where(item => item.ServiceOrderItem.AssetServiceRecord.AssetId == assetId)
              .Where(item => item.ServiceOrderItem.ServiceOrder.ClientVendor.Id == clientVendorId)
              .Where(item => item.ServiceOrderItem.ServiceOrderId != currentServiceOrderId)
              .OrderByDescending(item => item.CreatedOnUtc)
              .Select(item => new PreviouslyUsedSpecificationView
              {
                  MeasurementBatchId = item.Id,
                  StandardId = item.StandardId,
                  StandardTitle = item.StandardTitle,
                  StandardSubtitle = item.StandardSubtitle,
                  StandardGroup = item.StandardGroup,
                  BatchType = item.BatchType,
                  SpecificationCount = item.MeasurementSets.SelectMany(set => set.MeasurementPoints).Count(),
                  ServiceGroupId = item.ServiceOrderItem.ServiceGroupId,
                  ServiceOrderId = item.ServiceOrderItem.ServiceOrderId,
                  CustomOrderNumber = item.ServiceOrderItem.ServiceOrder.CustomOrderNumber
              });
        }

        public async Task<List<PreviouslyUsedSpecificationView>> GetPreviouslyUsedSpecificationsAsync(int clientVendorId,
          int assetId, int currentServiceOrderId, int top = 10)
        {
            // Take is applied after the newest-first ordering, so the default top of 10 returns
            // the ten most recent batches.
            return await GetPreviouslyUsedSpecificationsQuery(clientVendorId, assetId, currentServiceOrderId)
              .Take(top)
              .ToListAsync();
        }

        public async Task<List<PreviouslyUsedSpecificationView>> GetPreviouslyUsedSpecificationsAsync(int clientVendorId, int assetId, int currentServiceOrderId, int? serviceGroupId, int? serviceLevelId, int top = 10)
        {
            // These filters compare against the projected view fields, so a null argument matches
            // only batches whose value is also null, rather than turning the filter off.
            return await GetPreviouslyUsedSpecificationsQuery(clientVendorId, assetId, currentServiceOrderId)
              .Where(item => item.ServiceGroupId == serviceGroupId)
              .Where(item => item.ServiceLevelId == serviceLevelId)
              .Take(top)
              .ToListAsync();
        }

        public async Task<OrderItemCompanyView> GetOrderItemCompanyViewAsync(int measurementBatchId)
        {
            // Switches to the order item first, so the companies and asset are read from it. The
            // result is null when the batch does not exist.
            return await Source.Where(item => item.Id == measurementBatchId)
              .Select(item => item.ServiceOrderItem)
              .Select(item => new OrderItemCompanyView
              {
                  ClientCompanyId = item.ServiceOrder.ClientVendor.ClientCompanyId,
                  VendorCompanyId = item.ServiceOrder.ClientVendor.VendorCompanyId,
                  AssetCompanyId = item.AssetServiceRecord.Asset.Site.CompanyId,
                  ServiceOrderItemId = item.Id,
                  AssetId = item.AssetServiceRecord.AssetId
              })
              .FirstOrDefaultAsync();
        }

        public async Task<int?> GetStandardIdByBatchAsync(int measurementBatchId)
        {
            // Returns null both for an unknown batch and for a batch with no standard, so callers
            // cannot tell the two apart.
            return await Source.Where(item => item.Id == measurementBatchId).Select(item => item.StandardId)
              .FirstOrDefaultAsync();
        }

        public async Task<List<MeasurementCommon.Domain.Models.Measurements.MeasurementBatch>> GetMeasurementBatchesForUpdateAsync(int serviceOrderItemId,
          int[] measurementBatchIds)
        {
            // Both filters must match, so ids belonging to another order item are left out without
            // an error. The includes load sets, fields, points, measurements and their condition
            // factors, so the whole graph is tracked for changes.
            return await Source.Where(item => measurementBatchIds.Contains(item.Id))
              .Where(item => item.ServiceOrderItemId == serviceOrderItemId)
              .Include(item => item.MeasurementSets)
              .Include(item => item.MeasurementSets).ThenInclude(set => set.MeasurementPoints)
              .Include(item => item.MeasurementSets).ThenInclude(set => set.MeasurementFields)
              .Include(item => item.MeasurementSets).ThenInclude(set => set.MeasurementPoints).ThenInclude(point => point.Measurements)
              .Include(item => item.MeasurementSets).ThenInclude(set => set.MeasurementPoints).ThenInclude(point => point.Measurements).ThenInclude(measurement => measurement.MeasurementCondition).ThenInclude(condition => condition.MeasurementConditionFactors)
              .ToListAsync();
        }

        public Task<string> GetStandardGroupAsync(int measurementBatchId)
        {
          // Returns the task without awaiting it. The result is null for an unknown id.
          return Source.Where(item => item.Id == measurementBatchId).Select(item => item.StandardGroup)
            .FirstOrDefaultAsync();
        }

        public async Task DeleteMeasurementBatchesAsync(int[] measurementBatchIds)
        {
            // Batches are loaded first so the context tracks them before they are marked for
            // removal. Ids with no match are just absent from the list.
            var measurementBatches = await Source.Where(item => measurementBatchIds.Contains(item.Id)).ToListAsync();
            RemoveRange(measurementBatches);
        }

        public Task<int[]> GetMeasurementBatchIdsByServiceOrderItemAsync(int serviceOrderItemId)
        {
          return Source
            .Where(item => item.ServiceOrderItemId == serviceOrderItemId)
            .Select(item => item.Id)
            .ToArrayAsync();
        }

        public Task<List<MeasurementBatchView>> GetMeasurementBatchViewsAsync(int serviceOrderItemId)
        {
          // Only the type and id are projected, which keeps this query light for callers that need
          // to tell an item's batches apart.
          return Source
            .Where(item => item.ServiceOrderItemId == serviceOrderItemId)
            .Select(item => new MeasurementBatchView {BatchType = item.BatchType, MeasurementBatchId = item.Id})
            .ToListAsync();
        }
    }
}
