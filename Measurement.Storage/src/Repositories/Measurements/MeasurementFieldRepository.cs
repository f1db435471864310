/*
 * Reads and deletes measurement fields through the base repository's Source query, mostly
 * filtering by walking each field's set, batch, service order item and service order. Most methods
 * run as a single database query. The asset custom field view method also filters in memory once
 * the rows are loaded. Besides the context, the only state is the injected unit of work, used
 * solely to reach the asset attribute repository.
 */
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using MeasurementCommon.Storage.Views;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Model;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Measurement.Storage.Repositories.Measurements
{
    public class MeasurementFieldRepository : BaseMeasurementRepository<MeasurementField>, IMeasurementFieldRepository
    {
        /// <summary>
        /// Used only by GetAssetCustomFieldValueAsync to reach the asset attribute repository.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;

        public MeasurementFieldRepository(MeasurementDbContext context, IMeasurementUnitOfWork uow) : base(context)
        {
            _uow = uow;
        }

        /// <summary>
        /// True when none of the requested fields sits under a client vendor where companyId is
        /// neither the vendor nor the client company. Ids that match no field are ignored, so an
        /// empty array gives true. Example: a field whose vendor is 5 and client is 7 passes for
        /// companyId 7 but gives false for 9.
        /// </summary>
        public async Task<bool> IsMeasurementFieldsValidAsync(int companyId, int[] measurementFieldIds)
        {
            return !await Source.Where(item => measurementFieldIds.Contains(item.Id))
                                .AnyAsync(item => item.MeasurementSet.MeasurementBatch
                                                                    .ServiceOrderItem.ServiceOrder.ClientVendor.VendorCompanyId != companyId
                                                                && item.MeasurementSet.MeasurementBatch
                                                                    .ServiceOrderItem.ServiceOrder.ClientVendor.ClientCompanyId != companyId);
        }

        /// <summary>
        /// Only the point id, field id and value are read. An empty fieldIds matches nothing and
        /// gives an empty list.
        /// </summary>
        public async Task<List<MeasurementFieldView>> GetMeasurementFieldViewsAsync(int measurementSetId, IEnumerable<string> fieldIds)
        {
            return await Source.Where(item => item.MeasurementSetId == measurementSetId)
                               .Where(item => fieldIds.Contains(item.FieldId))
                               .Select(item => new MeasurementFieldView
                               {
                                   MeasurementPointId = item.MeasurementPointId,
                                   FieldId = item.FieldId,
                                   Value = item.Value
                               })
                               .ToListAsync();
        }

        public async Task<List<MeasurementField>> GetMeasurementFieldsByOrderItemAsync(int serviceOrderItemId)
        {
            return await Source.Where(item => item.MeasurementSet.MeasurementBatch.ServiceOrderItemId == serviceOrderItemId)
                                .ToListAsync();
        }

        public async Task<List<MeasurementField>> GetMeasurementFieldsByMeasurementSetIdsAsync(List<int> measurementSetIds)
        {
            // Matches through the set navigation's Id, not the MeasurementSetId column as the
            // set-based methods below do.
            return await Source.Where(item => measurementSetIds.Contains(item.MeasurementSet.Id))
                                .Select(item => item)
                                .ToListAsync();
        }

        /// <summary>
        /// Returns the query task directly instead of awaiting it. Only ids are read, so the full
        /// entities are never loaded.
        /// </summary>
        public Task<int[]> GetMeasurementFieldIdsByBatchesAsync(int[] measurementBatchIds)
        {
            return Source.Where(item => measurementBatchIds.Contains(item.MeasurementSet.MeasurementBatchId))
                            .Select(item => item.Id)
                            .ToArrayAsync();
        }

        public async Task DeleteMeasurementFieldsByBatchAsync(int[] measurementBatchIds)
        {
            // Full entities are loaded first because RemoveRange takes entities, not ids.
            var data = await Source.Where(item => measurementBatchIds.Contains(item.MeasurementSet.MeasurementBatchId))
                            .ToListAsync();

            RemoveRange(data);
        }

        public Task<List<MeasurementField>> GetMeasurementFieldsByPointsAsync(int[] measurementPointIds)
        {
            // Fields with a null point are dropped first. The "?? 0" only gives Contains a plain
            // int, so a 0 in measurementPointIds cannot match a null point.
            return Source.Where(item => item.MeasurementPointId != null)
                            .Where(item => measurementPointIds.Contains(item.MeasurementPointId ?? 0))
                            .ToListAsync();
        }

        public Task<List<MeasurementField>> GetCalculatedMeasurementFieldsByBatchAsync(int measurementBatchId)
        {
            // Calculated marks the fields to keep. The batch is reached through the set.
            return Source.Where(item => item.MeasurementSet.MeasurementBatchId == measurementBatchId)
                    .Where(item => item.Calculated)
                    .ToListAsync();
        }

        public Task<List<MeasurementField>> GetCalculatedMeasurementFieldsBySetAsync(int measurementSetId)
        {
            return Source.Where(item => item.MeasurementSetId == measurementSetId)
                    .Where(item => item.Calculated)
                    .ToListAsync();
        }

        public async Task<List<AssetCustomFieldView>> GetAssetCustomFieldViewsWithLinkedAttributeAsync(int serviceOrderId)
        {
            // Flattens the batch type, the asset id from the service order item's asset service
            // record, and the field's linked attribute, value, name and update time into one view
            // row per field.
            var assetCustomFieldViews = await Source.Where(item => item.MeasurementSet.MeasurementBatch.ServiceOrderItem.ServiceOrderId == serviceOrderId)
                            .Select(item => new AssetCustomFieldView
                            {
                                BatchType = item.MeasurementSet.MeasurementBatch.BatchType,
                                AssetId = item.MeasurementSet.MeasurementBatch.ServiceOrderItem.AssetServiceRecord.AssetId,
                                LinkedAttribute = item.LinkedAttribute,
                                FieldValue = item.Value,
                                FieldName = item.Name,
                                UpdatedOnUtc = item.UpdatedOnUtc
                            })
                            .ToListAsync();

            // Runs in memory on the loaded list and drops any view whose linked attribute, value
            // or name is blank.
            return assetCustomFieldViews.Where(item => item.LinkedAttribute.IsNotNullOrWhiteSpace() && item.FieldValue.IsNotNullOrWhiteSpace() && item.FieldName.IsNotNullOrWhiteSpace())
                     .ToList();
        }

        public async Task<List<MeasurementField>> GetByServiceOrderIdHavingAssetCustomFieldAsync(int serviceOrderItemId)
        {
            // Despite the parameter name this filters by service order item. Only null or empty
            // linked attributes are excluded, so whitespace-only ones are kept.
            return await Source.Where(item => item.MeasurementSet.MeasurementBatch.ServiceOrderItemId == serviceOrderItemId)
                                .Where(item => item.LinkedAttribute != null && item.LinkedAttribute != "")
                                .ToListAsync();
        }

        public async Task<string> GetAssetCustomFieldValueAsync(int assetId, string linkedAttribute)
        {
            // Asks for fallback attribute views for the single linked attribute. The value of the
            // first view is returned, or null when there are none.
            var attributeViews = await _uow.AssetAttributeRepository.GetAssetFallbackAttributeViewsAsync(assetId, new List<string> { linkedAttribute });

            return attributeViews.Select(item => item.Value).FirstOrDefault();
        }
    }
}
