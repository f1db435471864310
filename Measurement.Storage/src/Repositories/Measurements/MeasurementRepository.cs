/*
 * Reads and removes measurement data for the measurement forms, using Entity Framework Core
 * queries and a few raw SQL statements. Most methods start from this repository's own Source of
 * measurements. They filter by batch, point, set, service order or service order item, and project
 * straight into view or model objects so that only the needed columns are read. Other methods
 * start from the set, point, service order item or measurement repositories of a unit of work
 * built on the same database context, and the raw SQL also runs through that unit of work. Because
 * everything shares one context, calls have to be awaited one at a time, since an EF Core context
 * does not run operations in parallel.
 */
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Storage.Extensions;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using MeasurementCommon.Storage.Repositories.Factors.Views;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MeasurementCommon.Storage.Repositories.Measurements.Views.Api;
using MeasurementCommon.Storage.Repositories.Measurements.Views.Conditions;
using MeasurementCommon.Storage.Repositories.Uncertainties.Views;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Core.Shared;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Models;
using Sydabex.Core.Shared.Models.Measurements;
using Sydabex.Core.Shared.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MeasurementConditionView = MeasurementCommon.Storage.Repositories.Measurements.Views.MeasurementConditionView;

namespace Measurement.Storage.Repositories.Measurements
{
    /// <summary>
    /// Query side of the measurement store, built on BaseMeasurementRepository, which supplies
    /// Source, GetEntityAsSource and RemoveRange. Each public method is one self-contained query,
    /// so the methods can be called in any order. Methods that throw when nothing matches use
    /// FirstAsync; methods that return null or a default use FirstOrDefaultAsync.
    /// </summary>
    public class MeasurementRepository : BaseMeasurementRepository<MeasurementCommon.Domain.Models.Measurements.Measurement>, IMeasurementRepository
    {
        /// <summary>
        /// Unit of work created around the same context instance as this repository. Queries
        /// through its repositories and its QueryFirstOrDefaultAsync share this repository's change
        /// tracker and connection.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;

        /// <summary>
        /// The one context is handed both to the base repository and to the unit of work, so
        /// entities loaded by either path are tracked by the same context.
        /// </summary>
        public MeasurementRepository(Persistence.Context.MeasurementDbContext context) : base(context)
        {
            // Built here rather than injected, which keeps the unit of work tied to exactly this
            // context.
            _uow = new Persistence.Uow.MeasurementUnitOfWork(context);
        }

        /// <summary>
        /// Reads batch-level tool settings through the first measurement set of the batch. Returns
        /// null when the batch has no sets.
        /// </summary>
        public async Task<PreselectToolView> GetPreselectToolViewByBatchAsync(int measurementBatchId)
        {
            // There is no OrderBy, so when a batch has several sets the query does not fix which
            // set supplies IsPrimaryToolEnabled and IsSecondaryToolEnabled. The service order,
            // item and asset ids are reached through the set's batch, so they are the same for
            // every set in the batch.
            return await _uow.MeasurementSetRepository.Source
                .Where(item => item.MeasurementBatchId == measurementBatchId)
                .Select(item => new PreselectToolView
                {
                    ServiceOrderItemId = item.MeasurementBatch.ServiceOrderItemId,
                    AssetId = item.MeasurementBatch.ServiceOrderItem.AssetServiceRecord.AssetId,
                    ServiceOrderId = item.MeasurementBatch.ServiceOrderItem.ServiceOrderId,
                    IsPrimaryToolEnabled = item.IsPrimaryToolEnabled,
                    IsSecondaryToolEnabled = item.IsSecondaryToolEnabled
                })
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Looks up the flag on the set that owns the measurement's point. When no measurement has
        /// this id, FirstOrDefaultAsync yields false, so a missing measurement reads as "not
        /// prohibited".
        /// </summary>
        public async Task<bool> IsManualEntryProhibitedAsync(int measurementId)
        {
            // Only the single bool column is selected, so no measurement entity is loaded or
            // tracked.
            return await Source
                .Where(item => item.Id == measurementId)
                .Select(item => item.MeasurementPoint.MeasurementSet.IsManualEntryProhibited)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Lists condition and tool pairs for the batch's measurements whose tool asset sits at a
        /// station. The station's EnvironmentId comes along so callers can relate the condition to
        /// that environment.
        /// </summary>
        public async Task<List<ConditionToolView>> GeConditionToolViewsByBatchAsync(int measurementBatchId)
        {
            // Measurements without a condition, or whose tool's asset has no station, are dropped
            // before projecting. The result has one row per remaining measurement, so pairs can
            // repeat.
            return await Source
                .Where(item => item.MeasurementBatchId == measurementBatchId)
                .Where(item => item.MeasurementTool.Tool.Asset.StationId != null)
                .Where(item => item.MeasurementConditionId != null)
                .Select(item => new ConditionToolView
                {
                    MeasurementConditionId = item.MeasurementConditionId ?? 0,
                    ToolId = item.MeasurementTool.ToolId ?? 0,
                    EnvironmentId = item.MeasurementTool.Tool.Asset.Station.EnvironmentId
                })
                .ToListAsync();
        }

        /// <summary>
        /// Finds the id of the newest earlier batch of the same type for the given asset, limited
        /// to service orders whose vendor's VendorCompanyId is companyId and excluding batches
        /// whose result is NotServiced.
        /// </summary>
        public async Task<int?> GetLastServiceMeasurementBatchIdAsync(int currentMeasurementBatchId, int assetId, MeasurementBatchType batchType, int companyId)
        {
            // The joins go from the current batch to its asset and then back out to every service
            // record, item and batch of that asset. Because asrCurrent.AssetId = asrPrev.AssetId
            // and asrPrev.AssetId = @AssetId must both hold, nothing matches unless assetId is the
            // current batch's own asset. Ordering by id descending with limit 1 picks the highest
            // lower id: for current batch 50 with matching batches 12, 30 and 48, the result is
            // 48. Parameters bind by name from the anonymous object.
            return await _uow.QueryFirstOrDefaultAsync<int?>(
                "select\r\n" +
                        "mBatchPrev.Id\r\n" +
                        "from MeasurementBatch as mBatchCurrent\r\n" +
                        "join ServiceOrderItem as soiCurrent on mBatchCurrent.ServiceOrderItemId = soiCurrent.Id\r\n" +
                        "join AssetServiceRecord as asrCurrent on soiCurrent.AssetServiceRecordId = asrCurrent.Id\r\n" +
                        "join AssetServiceRecord as asrPrev on asrCurrent.AssetId = asrPrev.AssetId\r\n" +
                        "join ServiceOrderItem as soiPrev on asrPrev.Id = soiPrev.AssetServiceRecordId\r\n" +
                        "join MeasurementBatch as mBatchPrev on soiPrev.Id = mBatchPrev.ServiceOrderItemId\r\n" +
                        "join ServiceOrder as so on soiPrev.ServiceOrderId = so.Id\r\n" +
                        "join ClientVendor as сlientVendor on so.VendorId = сlientVendor.Id\r\n" +
                        "where\r\n" +
                        "    сlientVendor.VendorCompanyId = @CompanyId and\r\n" +
                        "    mBatchCurrent.Id = @MeasurementBatchId and\r\n" +
                        "    mBatchPrev.Id < @MeasurementBatchId and\r\n" +
                        "    mBatchPrev.BatchType = @MeasurementBatchType and\r\n" +
                        "    mBatchPrev.BatchResult != @MeasurementBatchResultNotServiced and\r\n" +
                        "    asrPrev.AssetId = @AssetId\r\n" +
                        "order by mBatchPrev.Id desc\r\n" +
                        "limit 1", new
                        {
                            CompanyId = companyId,
                            MeasurementBatchId = currentMeasurementBatchId,
                            AssetId = assetId,
                            MeasurementBatchType = batchType,
                            MeasurementBatchResultNotServiced = MeasurementBatchResult.NotServiced
                        });
        }

        /// <summary>
        /// One identity row per measurement of the batch, carrying its condition, point, set, item
        /// and batch ids. This lets callers regroup measurements without loading the entities.
        /// </summary>
        public async Task<List<MeasurementIdentityView>> GetMeasurementIdentityViewsByBatchAsync(int measurementBatchId)
        {
            // The set id is read through the point, because a measurement reaches its set only by
            // way of MeasurementPoint here.
            return await Source
                .Where(item => item.MeasurementBatchId == measurementBatchId)
                .Select(item => new MeasurementIdentityView
                {
                    MeasurementId = item.Id,
                    MeasurementConditionId = item.MeasurementConditionId,
                    MeasurementPointId = item.MeasurementPointId,
                    MeasurementSetId = item.MeasurementPoint.MeasurementSetId,
                    ServiceOrderItemId = item.ServiceOrderItemId,
                    MeasurementBatchId = item.MeasurementBatchId
                })
                .ToListAsync();
        }

        /// <summary>
        /// Same projection as the by-batch variant, but selecting by the sets that own the
        /// measurements' points.
        /// </summary>
        public async Task<List<MeasurementIdentityView>> GetMeasurementIdentityViewsBySetsAsync(int[] measurementSetIds)
        {
            // Contains over the id array becomes an IN list; an empty array matches no rows and
            // yields an empty list.
            return await Source
                .Where(item => measurementSetIds.Contains(item.MeasurementPoint.MeasurementSetId))
                .Select(item => new MeasurementIdentityView
                {
                    MeasurementId = item.Id,
                    MeasurementConditionId = item.MeasurementConditionId,
                    MeasurementPointId = item.MeasurementPointId,
                    MeasurementSetId = item.MeasurementPoint.MeasurementSetId,
                    ServiceOrderItemId = item.ServiceOrderItemId,
                    MeasurementBatchId = item.MeasurementBatchId
                })
                .ToListAsync();
        }

        /// <summary>
        /// Applies a caller-built specification and returns tracked entities.
        /// </summary>
        public async Task<List<MeasurementCommon.Domain.Models.Measurements.Measurement>> GetMeasurementsAsync(Specification<MeasurementCommon.Domain.Models.Measurements.Measurement> specification)
        {
            // Distinct runs over whole entity rows, so it removes duplicates only if the
            // specification's expression produces repeated identical rows.
            return await Source
                .Where(specification.ToExpression())
                .Distinct()
                .ToListAsync();
        }

        /// <summary>
        /// Reads through the unit of work's measurement repository rather than this one's Source;
        /// both sit on the same context. SelectMeasurementFormInfo supplies the shape of each row.
        /// </summary>
        public async Task<List<MeasurementFormInfo>> GetMeasurementsFormInfoAsync(int[] measurementIds)
        {
            // Ids that have no measurement simply don't appear, so the result can be shorter than
            // measurementIds and isn't in the array's order.
            return await _uow.MeasurementRepository.Source
                .Where(item => measurementIds.Contains(item.Id))
                .SelectMeasurementFormInfo()
                .ToListAsync();
        }

        /// <summary>
        /// Measurements of one batch that share a tool type with the excluded point's set, minus
        /// that point's own measurements. An exclude id that no point has excludes nothing.
        /// </summary>
        public async Task<List<MeasurementCommon.Domain.Models.Measurements.Measurement>> GetMeasurementsByBatchAsync(int measurementBatchId, int excludeMeasurementPointId, int toolTypeId)
        {
            // The tool type is taken from the owning measurement set, so every measurement of a
            // set is either in or out together.
            return await Source
                .Where(item => item.MeasurementBatchId == measurementBatchId)
                .Where(item => item.MeasurementPointId != excludeMeasurementPointId)
                .Where(item => item.MeasurementPoint.MeasurementSet.ToolTypeId == toolTypeId)
                .ToListAsync();
        }

        /// <summary>
        /// Same rule as the by-batch query, widened to every item of a service order. It spans all
        /// batches of those items, whatever their type.
        /// </summary>
        public async Task<List<MeasurementCommon.Domain.Models.Measurements.Measurement>> GetMeasurementsByOrderAsync(int serviceOrderId, int excludeMeasurementPointId, int toolTypeId)
        {
            // The order is reached through the measurement's own ServiceOrderItem, not through its
            // batch.
            return await Source
                .Where(item => item.ServiceOrderItem.ServiceOrderId == serviceOrderId)
                .Where(item => item.MeasurementPointId != excludeMeasurementPointId)
                .Where(item => item.MeasurementPoint.MeasurementSet.ToolTypeId == toolTypeId)
                .ToListAsync();
        }

        /// <summary>
        /// Narrowest of the sibling queries: one set, which has a single tool type, minus one
        /// point.
        /// </summary>
        public async Task<List<MeasurementCommon.Domain.Models.Measurements.Measurement>> GetMeasurementsBySetAsync(int measurementSetId, int excludeMeasurementPointId, int toolTypeId)
        {
            // For a given set the ToolTypeId condition is either true for all its measurements or
            // false for all, so a mismatched toolTypeId returns an empty list.
            return await Source
                .Where(item => item.MeasurementPoint.MeasurementSetId == measurementSetId)
                .Where(item => item.MeasurementPoint.MeasurementSet.ToolTypeId == toolTypeId)
                .Where(item => item.MeasurementPointId != excludeMeasurementPointId)
                .ToListAsync();
        }

        /// <summary>
        /// Like GetMeasurementsByBatchAsync, but only measurements that have no primary tool yet,
        /// so callers receive just the rows still waiting for one.
        /// </summary>
        public async Task<List<MeasurementCommon.Domain.Models.Measurements.Measurement>> GetRelatedMeasurementsWithoutMeasurementToolAsync(int measurementBatchId, int excludeMeasurementPointId, int toolTypeId)
        {
            // The null check on MeasurementToolId is what makes rows that already have a tool drop
            // out of the result.
            return await Source
                .Where(item => item.MeasurementBatchId == measurementBatchId)
                .Where(item => item.MeasurementToolId == null)
                .Where(item => item.MeasurementPointId != excludeMeasurementPointId)
                .Where(item => item.MeasurementPoint.MeasurementSet.ToolTypeId == toolTypeId)
                .ToListAsync();
        }

        /// <summary>
        /// Counterpart of the previous method for the additional tool. It tests
        /// MeasurementAdditionalToolId and leaves the primary tool unchecked.
        /// </summary>
        public async Task<List<MeasurementCommon.Domain.Models.Measurements.Measurement>> GetRelatedMeasurementsWithoutMeasurementAdditionalToolAsync(int measurementBatchId, int excludeMeasurementPointId, int toolTypeId)
        {
            // A measurement with both tools missing is returned by both this method and the
            // primary-tool variant.
            return await Source
                .Where(item => item.MeasurementBatchId == measurementBatchId)
                .Where(item => item.MeasurementAdditionalToolId == null)
                .Where(item => item.MeasurementPointId != excludeMeasurementPointId)
                .Where(item => item.MeasurementPoint.MeasurementSet.ToolTypeId == toolTypeId)
                .ToListAsync();
        }

        /// <summary>
        /// Reports who last updated a measurement of the point, and when. Measurements never
        /// updated (UpdatedById null) are skipped, and null comes back if none of them was updated.
        /// </summary>
        public async Task<TechnicianView> GetTechnicianViewByPointAsync(int measurementPointId)
        {
            // Both filters run in the database before FirstOrDefaultAsync. No ordering is applied
            // among several updated measurements of the point.
            return await Source
                .Where(item => item.UpdatedById != null)
                .Where(item => item.MeasurementPointId == measurementPointId)
                .Select(item => new TechnicianView
                {
                    UpdatedBy = item.UpdatedBy,
                    UpdatedOn = item.UpdatedOn,
                    UpdatedById = item.UpdatedById
                })
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Per-channel results of one point, lowest channel first, each carrying the point and set
        /// settings that a pass or fail calculation over channels needs.
        /// </summary>
        public async Task<List<MeasurementBatchResultView>> GetMeasurementResultsByPointAsync(int measurementPointId)
        {
            // Readings > 0 leaves out points configured with no readings. Channel <= ChannelCount
            // drops measurements on channels above the point's current count: with ChannelCount 2
            // and rows on channels 1, 2 and 3, only channels 1 and 2 come back.
            return await Source
                .Where(item => item.MeasurementPointId == measurementPointId &&
                    item.MeasurementPoint.Readings > 0 &&
                    item.Channel <= item.MeasurementPoint.ChannelCount)
                .OrderBy(item => item.Channel)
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

        /// <summary>
        /// Copies the stored results, uncertainty values, raw texts, errors and decimal places of
        /// one measurement into a detached MeasurementModel. FirstAsync throws
        /// InvalidOperationException when the id has no row.
        /// </summary>
        public async Task<MeasurementModel> GetMeasurementModelAsync(int measurementId)
        {
            // Projecting field by field means the model is not tracked. Edits to it reach the
            // database only if a caller writes them back separately.
            return await GetEntityAsSource(measurementId)
                .Select(item => new MeasurementModel
                {
                    Id = item.Id,
                    UpdatedBy = item.UpdatedBy,
                    UpdatedOn = item.UpdatedOn,
                    UpdatedById = item.UpdatedById,
                    LabMU = item.LabMU,
                    MU = item.MU,
                    CalculatedUncertainty = item.CalculatedUncertainty,
                    DisplayUncertainty = item.DisplayUncertainty,
                    UncertaintyBudgetId = item.UncertaintyBudgetId,
                    CV = item.CV,
                    CVRaw = item.CVRaw,
                    CVDecimalPlaces = item.CVDecimalPlaces,
                    CVErrors = item.CVErrors,
                    CMC = item.CMC,
                    CMCComments = item.CMCComments,
                    Mean = item.Mean,
                    MeanRaw = item.MeanRaw,
                    MeanErrors = item.MeanErrors,
                    MeanDecimalPlaces = item.MeanDecimalPlaces,
                    Result = item.Result,
                    SD = item.SD,
                    SDRaw = item.SDRaw,
                    SDErrors = item.SDErrors,
                    SDDecimalPlaces = item.SDDecimalPlaces,
                    Delta = item.Delta,
                    Range = item.Range,
                    TUR = item.TUR,
                    TURRaw = item.TURRaw,
                    TURErrors = item.TURErrors,
                    TURDecimalPlaces = item.TURDecimalPlaces,
                    TAR = item.TAR,
                    TARRaw = item.TARRaw,
                    TARErrors = item.TARErrors,
                    TARDecimalPlaces = item.TARDecimalPlaces,
                    TOL = item.TOL,
                    TOLRaw = item.TOLRaw,
                    TOLErrors = item.TOLErrors,
                    TOLDecimalPlaces = item.TOLDecimalPlaces,
                    MinValue = item.MinValue,
                    MaxValue = item.MaxValue,
                    Error = item.Error,
                    UpdatedOnUtc = item.UpdatedOnUtc,
                    Values = item.Values,
                    ValuesErrors = item.ValuesErrors,
                    ValuesDecimalPlaces = item.ValuesDecimalPlaces,
                    MeasurementBatchId = item.MeasurementBatchId,
                    MeasurementPointId = item.MeasurementPointId,
                    MeasurementConditionId = item.MeasurementConditionId,
                    ServiceOrderItemId = item.ServiceOrderItemId,
                    AccuracyClass = item.AccuracyClass
                })
                .FirstAsync();
        }

        /// <summary>
        /// Returns the environment masks that apply to the given service order items, one row per
        /// distinct item, batch, batch type and mask combination.
        /// </summary>
        public async Task<List<MeasurementCommon.Storage.Repositories.Measurements.Views.Conditions.ConditionMaskView>> GetEnvironmentMaskViewsAsync(int[] serviceOrderItemIds)
        {
            // Distinct is applied in the database to the four projected columns. Many measurements
            // of the same set therefore collapse into one row.
            List<MeasurementCommon.Storage.Repositories.Measurements.Views.Conditions.ConditionMaskView> environmentMasks = await Source
                .Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId))
                .Select(item => new MeasurementCommon.Storage.Repositories.Measurements.Views.Conditions.ConditionMaskView
                {
                    ServiceOrderItemId = item.ServiceOrderItemId,
                    MeasurementBatchId = item.MeasurementBatchId,
                    BatchType = item.MeasurementBatch.BatchType,
                    Mask = item.MeasurementPoint.MeasurementSet.EnvironmentMask
                })
                .Distinct()
                .ToListAsync();

            // Masks whose integer value is 0 or below are removed in memory after loading. Only
            // rows with at least one flag set reach the caller.
            return environmentMasks.Where(item => (int)item.Mask > 0).ToList();
        }

        /// <summary>
        /// Finds the measurements whose technician data is to change: either those of one point,
        /// or, with applyToAllBelow, every measurement in that point's batch on a point whose id is
        /// at least measurementPointId.
        /// </summary>
        public async Task<List<MeasurementCommon.Domain.Models.Measurements.Measurement>> GetMeasurementsForTechnicianUpdateAsync(int measurementPointId, bool applyToAllBelow)
        {
            // Source is kept as an IQueryable so the chosen branch's filters compose into one
            // query, which runs only at the final ToListAsync.
            IQueryable<MeasurementCommon.Domain.Models.Measurements.Measurement> query = Source;

            // In the applyToAllBelow branch, FirstAsync throws when the point has no measurements.
            // The "below" cut compares point ids, not display order; for example, point ids 7, 9
            // and 12 with a start of 9 give 9 and 12.
            if (applyToAllBelow)
            {
                // Get measurement point view for filtering
                var measurementView = await Source
                    .Where(item => item.MeasurementPointId == measurementPointId)
                    .Select(item => new { item.MeasurementBatchId })
                    .FirstAsync();

                // Filter by measurement batch and the following measurement points
                query = query
                    .Where(item => item.MeasurementBatchId == measurementView.MeasurementBatchId)
                    .Where(item => item.MeasurementPointId >= measurementPointId);
            }
            else
            {
                // Filter by specific measurement point
                query = query.Where(item => item.MeasurementPointId == measurementPointId);
            }

            // Return filtered results ordered by display order
            return await query
                .Distinct()
                .OrderBy(item => item.MeasurementPoint.DisplayOrder)
                .ToListAsync();
        }

        /// <summary>
        /// Overlay models for every measurement set of the item's AsFound batch. These are
        /// read-only: AsNoTracking keeps them out of the shared change tracker.
        /// </summary>
        public async Task<List<MeasurementSetOverlayModel>> GetAsFoundMeasurementsAsync(int serviceOrderItemId)
        {
            // The filter goes through the set's batch, so it covers all AsFound batches of the
            // item if there are several.
            var asFoundMeasurements = await _uow.MeasurementSetRepository.Source
                .Where(item => item.MeasurementBatch.ServiceOrderItemId == serviceOrderItemId && item.MeasurementBatch.BatchType == MeasurementBatchType.AsFound)
                .SelectMeasurementSetOverlayModel()
                .AsNoTracking()
                .ToListAsync();

            // An empty list means the item has no AsFound batch or that batch has no sets.
            return asFoundMeasurements;
        }

        /// <summary>
        /// Overload without an asset filter. It matches earlier batches of the same asset, type and
        /// vendor company as the current batch. The asset comes only from the joins, so the newest
        /// earlier batch of that asset is returned.
        /// </summary>
        public async Task<int?> GetLastServiceMeasurementBatchIdAsync(int currentMeasurementBatchId, MeasurementBatchType batchType, int companyId)
        {
            // Same joins and descending order with limit 1 as the other overload. Here the batch
            // type is bound as its int value and the excluded BatchResult as the literal 0, rather
            // than as enum values.
            return await _uow.QueryFirstOrDefaultAsync<int?>(
                "select \r\n" +
                        "mBatchPrev.Id\r\n" +
                        "from MeasurementBatch as mBatchCurrrent\r\n" +
                        "join ServiceOrderItem as soiCurrent on mBatchCurrrent.ServiceOrderItemId = soiCurrent.Id\r\n" +
                        "join AssetServiceRecord as asrCurrent on soiCurrent.AssetServiceRecordId = asrCurrent.Id\r\n" +
                        "join AssetServiceRecord as asrPrev on asrCurrent.AssetId = asrPrev.AssetId\r\n" +
                        "join ServiceOrderItem as soiPrev on asrPrev.Id = soiPrev.AssetServiceRecordId\r\n" +
                        "join MeasurementBatch as mBatchPrev on soiPrev.Id = mBatchPrev.ServiceOrderItemId\r\n" +
                        "join ServiceOrder as so on soiPrev.ServiceOrderId = so.Id\r\n" +
                        "join ClientVendor as сlientVendor on so.VendorId = сlientVendor.Id\r\n" +
                        "\r\n" +
                        "where\r\n" +
                        "сlientVendor.VendorCompanyId = @CompanyId and\r\n" +
                        "mBatchCurrrent.Id = @MeasurementBatchId and\r\n" +
                        "mBatchPrev.Id < @MeasurementBatchId and\r\n" +
                        "mBatchPrev.BatchType = @MeasurementBatchType and\r\n" +
                        "mBatchPrev.BatchResult != @MeasurementBatchResultNotServiced\r\n" +
                        "order by mBatchPrev.Id desc limit 1",

                new
                {
                    CompanyId = companyId,
                    MeasurementBatchId = currentMeasurementBatchId,
                    MeasurementBatchType = (int)batchType,
                    MeasurementBatchResultNotServiced = 0
                });
        }

        /// <summary>
        /// Overlay models for every set of one batch, read without tracking so they can't clash
        /// with tracked sets in the same context.
        /// </summary>
        public async Task<List<MeasurementSetOverlayModel>> GetLastMeasurementsAsync(int measurementBatchId)
        {
            // The batch id is usually one returned by GetLastServiceMeasurementBatchIdAsync, but
            // nothing here checks where it came from; any batch id works.
            var measurements = await _uow.MeasurementSetRepository.Source
                .Where(item => item.MeasurementBatchId == measurementBatchId)
                .SelectMeasurementSetOverlayModel()
                .AsNoTracking()
                .ToListAsync();

            // An unknown or empty batch yields an empty list rather than null.
            return measurements;
        }

        /// <summary>
        /// Single-point shortcut. It wraps the id in a one-element array so the point query,
        /// Distinct and channel ordering stay in one place.
        /// </summary>
        public async Task<List<MeasurementModel>> LoadMeasurementModelsPointAsync(int measurementPointId)
        {
            // Because it delegates, the result is ordered by channel exactly as in
            // LoadMeasurementModelsByPointsAsync.
            return await LoadMeasurementModelsByPointsAsync(new[] { measurementPointId });
        }

        /// <summary>
        /// Results are sorted by channel after Distinct, which would drop a sort made before it, so
        /// each point's models come lowest channel first.
        /// </summary>
        public async Task<List<MeasurementModel>> LoadMeasurementModelsByPointsAsync(int[] measurementPointIds)
        {
            // With several points, models from different points with the same channel sit next to
            // each other, because ordering is by channel alone.
            return await Source
                .Where(item => measurementPointIds.Contains(item.MeasurementPointId))
                .SelectMeasurementModel()
                .Distinct()
                .OrderBy(item => item.Channel)
                .ToListAsync();
        }

        /// <summary>
        /// Model of the lowest-channel measurement of the point, or null when the point has none.
        /// For channels 3, 1 and 2 it returns the channel 1 model.
        /// </summary>
        public async Task<MeasurementModel> LoadFirstMeasurementModelsByPointAsync(int measurementPointId)
        {
            // The same Distinct-then-OrderBy order as the list query, so FirstOrDefaultAsync picks
            // by channel and not by row order.
            return await Source
                .Where(item => item.MeasurementPointId == measurementPointId)
                .SelectMeasurementModel()
                .Distinct()
                .OrderBy(item => item.Channel)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Lowest-channel model across every point of the set. Channel is the only ordering key, so
        /// ties between points on the same channel aren't broken here.
        /// </summary>
        public async Task<MeasurementModel> LoadFirstMeasurementModelsBySetAsync(int measurementSetId)
        {
            // The set is reached through the measurement's point, the same path the other
            // set-based queries use.
            return await Source
                .Where(item => item.MeasurementPoint.MeasurementSetId == measurementSetId)
                .SelectMeasurementModel()
                .Distinct()
                .OrderBy(item => item.Channel)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Models for an explicit list of measurement ids, ordered by channel rather than by the
        /// order of the ids passed in.
        /// </summary>
        public async Task<List<MeasurementModel>> GetMeasurementModelsAsync(int[] measurementIds)
        {
            // Ids without a row are silently missing from the result.
            return await Source
                .Where(item => measurementIds.Contains(item.Id))
                .SelectMeasurementModel()
                .Distinct()
                .OrderBy(item => item.Channel)
                .ToListAsync();
        }

        /// <summary>
        /// One view per measurement of the batch with its environmental condition and factor list.
        /// Measurements without a condition get a null model instead of an empty one.
        /// </summary>
        public async Task<List<MeasurementConditionView>> GetMeasurementToolAndConditionViewsAsync(int measurementBatchId)
        {
            // The conditional is evaluated per row, so the factor sub-collection is only shaped
            // when the measurement has a MeasurementConditionId.
            return await Source
                .Where(item => item.MeasurementBatchId == measurementBatchId)
                .Select(item => new MeasurementConditionView
                {
                    MeasurementId = item.Id,
                    MeasurementConditionModel = item.MeasurementConditionId != null
                        ? new MeasurementConditionModel
                        {
                            Id = item.MeasurementCondition.Id,
                            LastModifiedOnUtc = item.MeasurementCondition.LastModifiedOnUtc,
                            Sandbox = item.MeasurementCondition.IsSandbox,
                            MeasurementConditionFactors = item.MeasurementCondition
                                .MeasurementConditionFactors
                                .Select(factor => new MeasurementConditionFactorModel
                                {
                                    FactorId = factor.FactorId,
                                    Value = factor.FactorValue,
                                    UnitOfMeasurement = factor.FactorUom,
                                    LastModifiedOnUtc = factor.LastModifiedOnUtc,
                                    Max = factor.Max,
                                    Min = factor.Min,
                                    Fluctuation = factor.Fluctuation
                                })
                                .ToList()
                        }
                        : null
                })
                .ToListAsync();
        }

        /// <summary>
        /// Ids of measurements in the set whose point measures the given parameter and that have no
        /// uncertainty budget linked yet.
        /// </summary>
        public async Task<int[]> GetMeasurementIdsWithoutUncertaintyAsync(int measurementSetId, int parameterId)
        {
            // All three filters must hold; a set without that parameter, or with every budget
            // already assigned, gives an empty array.
            return await Source
                .Where(item => item.MeasurementPoint.MeasurementSetId == measurementSetId)
                .Where(item => item.MeasurementPoint.ParameterId == parameterId)
                .Where(item => item.UncertaintyBudgetId == null)
                .Select(item => item.Id)
                .ToArrayAsync();
        }

        /// <summary>
        /// Lightweight per-measurement view of point, channel, condition and both tool ids, read
        /// through the unit of work's measurement repository on the same context.
        /// </summary>
        public async Task<List<ExtendMeasurementView>> GetExtendMeasurementViewsByBatchAsync(int measurementBatchId)
        {
            // Nothing is ordered here, so callers that pair rows by point and channel must match
            // on those fields rather than on position.
            return await _uow.MeasurementRepository.Source
                .Where(item => item.MeasurementBatchId == measurementBatchId)
                .Select(item => new ExtendMeasurementView
                {
                    MeasurementPointId = item.MeasurementPointId,
                    Channel = item.Channel,
                    MeasurementConditionId = item.MeasurementConditionId,
                    MeasurementToolId = item.MeasurementToolId,
                    MeasurementAdditionalToolId = item.MeasurementAdditionalToolId
                })
                .ToListAsync();
        }

        /// <summary>
        /// Builds the whole form tree of one service order item in a single query: batches, sets,
        /// points with their tolerances, tools, condition factors and measurements, plus set-level
        /// fields. It returns null when no item has this id.
        /// </summary>
        public async Task<MeasurementFormUpdateView> GetMeasurementFormUpdateViewAsync(int serviceOrderItemId)
        {
            // Starting from the item repository lets one query nest every batch of the item. The
            // inner Select calls become correlated collections, loaded together when
            // FirstOrDefaultAsync runs.
            return await _uow.ServiceOrderItemRepository.Source
                .Where(item => item.Id == serviceOrderItemId)
                .Select(item => new MeasurementFormUpdateView
                {
                    MeasurementBatches = item.MeasurementBatches
                        .Select(batch => new MeasurementBatchUpdateView
                        {
                            BatchId = batch.Id,
                            BatchType = batch.BatchType,
                            MeasurementSets = batch.MeasurementSets.Select(measurementSetItem => new MeasurementSetUpdateView
                            {
                                MeasurementSetId = measurementSetItem.Id,
                                MeasurementName = measurementSetItem.MeasurementName,
                                IsAccredited = measurementSetItem.IsAccredited,
                                UseExpectedValue = measurementSetItem.UseExpectedValue,
                                DecimalPlaces = measurementSetItem.DecimalPlaces,
                                SignificantFigures = measurementSetItem.SignificantFigures,
                                MeasurementPoints = measurementSetItem.MeasurementPoints.Select(measurementPointItem =>
                                    new MeasurementPointUpdateView
                                    {
                                        IsAccredited = measurementPointItem.IsAccredited,
                                        MeasurementPointId = measurementPointItem.Id,
                                        SpecificationName = measurementPointItem.SpecificationName,
                                        UnitOfMeasure = measurementPointItem.UnitOfMeasure,
                                        ExpectedValue = measurementPointItem.ExpectedValue,
                                        BaseValue = measurementPointItem.BaseValue,
                                        TestValue = measurementPointItem.TestValue,
                                        Nominal = measurementPointItem.Nominal,
                                        RangeMin = measurementPointItem.RangeMin,
                                        RangeMax = measurementPointItem.RangeMax,
                                        ToleranceType = measurementPointItem.ToleranceType.ToString(),
                                        ToleranceMinimum = measurementPointItem.Tolerance.Minimum,
                                        ToleranceMaximum = measurementPointItem.Tolerance.Maximum,
                                        Precision = measurementPointItem.Tolerance.Precision,
                                        PrecisionType = measurementPointItem.PrecisionType.ToString(),
                                        Resolution = measurementPointItem.Resolution,
                                        ResolutionCount = measurementPointItem.Tolerance.ResolutionCount,
                                        Measurements = measurementPointItem.Measurements.Select(measurementItem => new MeasurementUpdateView
                                        {
                                            MeasurementId = measurementItem.Id,
                                            Channel = measurementItem.Channel,
                                            Values = measurementItem.Values,
                                            UpdatedBy = measurementItem.UpdatedBy,
                                            UpdatedOn = measurementItem.UpdatedOn
                                        }),
                                        PrimaryMeasurementTool = new MeasurementToolUpdateView
                                        {
                                            MeasurementToolId = measurementPointItem.MeasurementTool.Id,
                                            LastServiceDate = measurementPointItem.MeasurementTool.LastServiceDate,
                                            NextServiceDate = measurementPointItem.MeasurementTool.NextServiceDate,
                                            CalibratedBy = measurementPointItem.MeasurementTool.CalibratedBy,
                                            CertificateNumber = measurementPointItem.MeasurementTool.CertificateNumber,
                                            ToolName = measurementPointItem.MeasurementTool.ToolName,
                                            ToolDescription = measurementPointItem.MeasurementTool.ToolDescription,
                                            Manufacturer = measurementPointItem.MeasurementTool.Manufacturer,
                                            ManufacturerPartNumber = measurementPointItem.MeasurementTool.ManufacturerPartNumber,
                                            SerialNumber = measurementPointItem.MeasurementTool.SerialNumber,
                                            AssetTag = measurementPointItem.MeasurementTool.AssetTag,
                                            AssetUser = measurementPointItem.MeasurementTool.AssetUser,
                                            EquipmentId = measurementPointItem.MeasurementTool.EquipmentId
                                        },
                                        SecondaryMeasurementTool = new MeasurementToolUpdateView
                                        {
                                            MeasurementToolId = measurementPointItem.MeasurementAdditionalTool.Id,
                                            LastServiceDate = measurementPointItem.MeasurementAdditionalTool.LastServiceDate,
                                            NextServiceDate = measurementPointItem.MeasurementAdditionalTool.NextServiceDate,
                                            CalibratedBy = measurementPointItem.MeasurementAdditionalTool.CalibratedBy,
                                            CertificateNumber = measurementPointItem.MeasurementAdditionalTool.CertificateNumber,
                                            ToolName = measurementPointItem.MeasurementAdditionalTool.ToolName,
                                            ToolDescription = measurementPointItem.MeasurementAdditionalTool.ToolDescription,
                                            Manufacturer = measurementPointItem.MeasurementAdditionalTool.Manufacturer,
                                            ManufacturerPartNumber = measurementPointItem.MeasurementAdditionalTool.ManufacturerPartNumber,
                                            SerialNumber = measurementPointItem.MeasurementAdditionalTool.SerialNumber,
                                            AssetTag = measurementPointItem.MeasurementAdditionalTool.AssetTag,
                                            AssetUser = measurementPointItem.MeasurementAdditionalTool.AssetUser,
                                            EquipmentId = measurementPointItem.MeasurementAdditionalTool.EquipmentId
                                        },
                                        // The factors of every measurement are read and the first one's kept in
                                        // memory: SQLite has no APPLY for FirstOrDefault inside the projection.
                                        MeasurementConditionFactors = FirstMeasurementFactors(measurementPointItem
                                            .Measurements
                                            .Select(measurementItem => measurementItem
                                            .MeasurementCondition
                                            .MeasurementConditionFactors
                                            .Select(factor =>
                                                new MeasurementConditionFactorUpdateView
                                                {
                                                    MeasurementConditionFactorId = factor.Id,
                                                    FactorId = factor.FactorId,
                                                    FactorName = factor.FactorName,
                                                    FactorUom = factor.FactorUom,
                                                    FactorValue = factor.FactorValue
                                                }).ToList()).ToList())
                                    }),
                                MeasurementFields = measurementSetItem.MeasurementFields.Select(measurementField =>
                                    new MeasurementFieldUpdateView
                                    {
                                        FieldId = measurementField.Id,
                                        Name = measurementField.Name,
                                        Type = measurementField.Type,
                                        Value = measurementField.Value
                                    })
                            })
                        })
                })
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Returns the factor list of the first measurement of a point, or null when the point has
        /// no measurements. The first measurement is whichever comes back first; no ordering is
        /// applied beforehand.
        /// </summary>
        private static List<MeasurementConditionFactorUpdateView> FirstMeasurementFactors(List<List<MeasurementConditionFactorUpdateView>> factors)
        {
            // Being static, the call inside the query's projection holds no reference to this
            // repository, so it can run client-side on the materialised lists.
            return factors.FirstOrDefault();
        }

        /// <summary>
        /// Distinct ids of every point that has at least one measurement using the given condition,
        /// so a condition shared across channels yields each point once.
        /// </summary>
        public Task<int[]> GetMeasurementPointIdsByConditionIdAsync(int measurementConditionId)
        {
            // Returned without await; the caller gets the EF Core task directly.
            return Source
                .Where(item => item.MeasurementConditionId == measurementConditionId)
                .Select(item => item.MeasurementPointId)
                .Distinct()
                .ToArrayAsync();
        }

        /// <summary>
        /// True when any measurement matched by the specification holds a non-blank Values string.
        /// A value of only spaces, such as "  ", trims to empty and does not count.
        /// </summary>
        public Task<bool> HasMeasurementsAsync(Specification<MeasurementCommon.Domain.Models.Measurements.Measurement> specification)
        {
            // The blank test runs inside AnyAsync, so the database stops at the first match
            // instead of loading rows.
            return Source
                .Where(specification.ToExpression())
                .AnyAsync(item => item.Values != null && item.Values.Trim() != string.Empty);
        }

        /// <summary>
        /// Item and batch ids of the point, taken from any one of its measurements. FirstAsync
        /// throws if the point has no measurements.
        /// </summary>
        public Task<BatchItemView> GetBatchItemViewAsync(int measurementPointId)
        {
            // No ordering is applied, so if measurements of one point carried different batch or
            // item ids, which one is returned would not be fixed.
            return Source
                .Where(item => item.MeasurementPointId == measurementPointId)
                .Select(item => new BatchItemView
                {
                    ServiceOrderItemId = item.ServiceOrderItemId,
                    MeasurementBatchId = item.MeasurementBatchId
                })
                .FirstAsync();
        }

        /// <summary>
        /// Same lookup as GetBatchItemViewAsync, with the point's configured reading count added.
        /// It also throws when the point has no measurements.
        /// </summary>
        public Task<BatchItemReadingsView> GetBatchItemReadingsViewAsync(int measurementPointId)
        {
            // Readings comes from the point, so it is the same whichever of the point's
            // measurements is picked.
            return Source
                .Where(item => item.MeasurementPointId == measurementPointId)
                .Select(item => new BatchItemReadingsView
                {
                    Readings = item.MeasurementPoint.Readings,
                    ServiceOrderItemId = item.ServiceOrderItemId,
                    MeasurementBatchId = item.MeasurementBatchId
                })
                .FirstAsync();
        }

        /// <summary>
        /// Point, batch and item of some measurement using the condition. FirstAsync throws when no
        /// measurement has that condition.
        /// </summary>
        public Task<MeasurementPointBatchItemView> GetMeasurementPointBatchItemViewAsync(int measurementConditionId)
        {
            // When several points share the condition, only one is reported here;
            // GetMeasurementPointIdsByConditionIdAsync lists them all.
            return Source
                .Where(item => item.MeasurementConditionId == measurementConditionId)
                .Select(item => new MeasurementPointBatchItemView
                {
                    MeasurementPointId = item.MeasurementPointId,
                    MeasurementBatchId = item.MeasurementBatchId,
                    ServiceOrderItemId = item.ServiceOrderItemId
                })
                .FirstAsync();
        }

        /// <summary>
        /// The environment mask of the measurement's set and the reading count of its point, for
        /// one measurement id. Throws when the id is unknown.
        /// </summary>
        public Task<EnvironmentMaskReadingsView> GetEnvironmentMaskReadingsViewAsync(int measurementId)
        {
            // Both values are reached through the point: Readings on the point itself, the mask on
            // its set.
            return Source
                .Where(item => item.Id == measurementId)
                .Select(item => new EnvironmentMaskReadingsView
                {
                    EnvironmentMask = item.MeasurementPoint.MeasurementSet.EnvironmentMask,
                    Readings = item.MeasurementPoint.Readings
                })
                .FirstAsync();
        }

        /// <summary>
        /// One preselect view per batch measurement that still lacks its primary or its additional
        /// tool. A set with several such measurements appears several times, and no Distinct is
        /// applied.
        /// </summary>
        public Task<List<PreselectToolView>> GetPreselectToolViewsByBatchAsync(int measurementBatchId)
        {
            // The OR keeps a measurement if either tool slot is empty; measurements with both
            // tools set are left out.
            return Source
                .Where(item => item.MeasurementBatchId == measurementBatchId)
                .Where(item => item.MeasurementToolId == null || item.MeasurementAdditionalToolId == null)
                .Select(item => new PreselectToolView
                {
                    ServiceOrderId = item.MeasurementBatch.ServiceOrderItem.ServiceOrderId,
                    ServiceOrderItemId = item.MeasurementBatch.ServiceOrderItemId,
                    MeasurementSetId = item.MeasurementPoint.MeasurementSetId,
                    AssetId = item.MeasurementBatch.ServiceOrderItem.AssetServiceRecord.AssetId,
                    IsPrimaryToolEnabled = item.MeasurementPoint.MeasurementSet.IsPrimaryToolEnabled,
                    IsSecondaryToolEnabled = item.MeasurementPoint.MeasurementSet.IsSecondaryToolEnabled
                })
                .ToListAsync();
        }

        /// <summary>
        /// Distinct ids matched by a specification. Unlike GetMeasurementsAsync, only the id column
        /// is read.
        /// </summary>
        public Task<int[]> GetMeasurementIdsAsync(Specification<MeasurementCommon.Domain.Models.Measurements.Measurement> specification)
        {
            // Distinct works on the single id column here, so duplicates from joins inside the
            // specification collapse.
            return Source
                .Where(specification.ToExpression())
                .Select(item => item.Id)
                .Distinct()
                .ToArrayAsync();
        }

        /// <summary>
        /// Loads the measurements with these ids and passes them to the base class's RemoveRange.
        /// Ids with no row are skipped, and an empty array removes nothing.
        /// </summary>
        public async Task DeleteMeasurementsAsync(int[] measurementIds)
        {
            // Entities are fetched first because RemoveRange is given entity instances rather than
            // ids.
            List<MeasurementCommon.Domain.Models.Measurements.Measurement> entities = await Source
                .Where(item => measurementIds.Contains(item.Id))
                .ToListAsync();
            // Nothing is saved in this method itself.
            RemoveRange(entities);
        }

        /// <summary>
        /// Looks in an earlier batch for the uncertainty budget and MU of a measurement at the same
        /// nominal as the given measurement. If none is found it returns the MU alone, without
        /// budget details.
        /// </summary>
        public Task<LastMeasurementUncertaintyBudgetView> GetLastMeasurementUncertaintyBudgetViewAsync(int measurementId, int? lastMeasurementBatchId, DateTime clientDate)
        {
            // The first branch (MUType 1) needs a budget active at clientDate (ActivationDate <=
            // date <= ExpirationDate) and linked to the site that is the service order's
            // VendorSiteId. The second branch (MUType 2) drops those conditions and nulls the
            // budget columns. When lastMeasurementBatchId is null, "= @MeasurementBatchId" is
            // never true in SQL, so both branches are empty. An unknown measurementId makes the
            // nominal subquery null, with the same result.
            return _uow.QueryFirstOrDefaultAsync<LastMeasurementUncertaintyBudgetView>(
                "select \r\n" +
                "    Id,\r\n" +
                "    BudgetName,\r\n" +
                "    Comments,\r\n" +
                "    MU\r\n" +
                "from (\r\n" +
                "    select\r\n" +
                "        1 as MUType,\r\n" +
                "        measurement.UncertaintyBudgetId as Id,\r\n" +
                "        uncertaintyBudget.BudgetName as BudgetName,\r\n" +
                "        uncertaintyBudget.Comments as Comments,\r\n" +
                "        measurement.Mu\r\n" +
                "    from Measurement as measurement\r\n" +
                "    join MeasurementPoint measurementPoint on measurement.MeasurementPointId = measurementPoint.Id\r\n" +
                "    join UncertaintyBudget as uncertaintyBudget on measurement.UncertaintyBudgetId = uncertaintyBudget.Id \r\n" +
                "    join ServiceOrderItem as soi on measurement.ServiceOrderItemId = soi.Id\r\n" +
                "    join ServiceOrder as so on soi.ServiceOrderId = so.Id\r\n" +
                "    where\r\n" +
                "        measurement.MeasurementBatchId = @MeasurementBatchId\r\n" +
                "        and measurementPoint.Nominal =  (\r\n" +
                        "            select\r\n" +
                        "                _mp.Nominal\r\n" +
                        "            from Measurement _m\r\n" +
                        "            join MeasurementPoint _mp on _m.MeasurementPointId = _mp.Id\r\n" +
                        "            where _m.Id = @MeasurementId\r\n" +
                        "            limit 1\r\n" +
                        "        )\r\n" +
                "        and (uncertaintyBudget.ExpirationDate >= @ClientDate AND uncertaintyBudget.ActivationDate <= @ClientDate)\r\n" +
                "        and so.VendorSiteId = uncertaintyBudget.SiteId\r\n" +
                "    \r\n" +
                "    union\r\n" +
                "\r\n" +
                "    select\r\n" +
                "        2 as MUType,\r\n" +
                "        null as Id,\r\n" +
                "        null as BudgetName,\r\n" +
                "        null as Comments,\r\n" +
                "        measurement.Mu\r\n" +
                "    from Measurement as measurement\r\n" +
                "    join MeasurementPoint measurementPoint on measurement.MeasurementPointId = measurementPoint.Id\r\n" +
                "    where\r\n" +
                "        measurement.MeasurementBatchId = @MeasurementBatchId\r\n" +
                "        and measurementPoint.Nominal =  (\r\n" +
                        "            select\r\n" +
                        "                _mp.Nominal\r\n" +
                        "            from Measurement _m\r\n" +
                        "            join MeasurementPoint _mp on _m.MeasurementPointId = _mp.Id\r\n" +
                        "            where _m.Id = @MeasurementId\r\n" +
                        "            limit 1\r\n" +
                        "        )\r\n" +
                "    limit 1\r\n" +
                ") a\r\n" +
                "limit 1", new
                {
                    MeasurementId = measurementId,
                    MeasurementBatchId = lastMeasurementBatchId,
                    ClientDate = clientDate
                });
        }

        /// <summary>
        /// Channel and mean of every measurement of the point, for a hysteresis calculation. The
        /// rows are not ordered, so callers that need channel order must sort them.
        /// </summary>
        public Task<List<MeasurementPointHysteresisCalculationView>> GetMeasurementPointHysteresisCalculationViewAsync(int measurementPointId)
        {
            // Mean is passed as stored; no readings are recalculated here.
            return Source
                .Where(item => item.MeasurementPointId == measurementPointId)
                .Select(item => new MeasurementPointHysteresisCalculationView
                {
                    Channel = item.Channel,
                    Mean = item.Mean,
                    MeasurementPointId = item.MeasurementPointId
                })
                .ToListAsync();
        }

        /// <summary>
        /// Flattens every measurement of the batch with its set name, point ordering, linked point,
        /// hysteresis flag and nominal, next to its stored statistics, giving one row per
        /// measurement.
        /// </summary>
        public Task<List<MeasurementSetParameterView>> GetMeasurementSetParameterViewsAsync(int measurementBatchId)
        {
            // Set-level MeasurementPointOrder is repeated on each row of that set, and nothing is
            // sorted here.
            return Source
                .Where(item => item.MeasurementBatchId == measurementBatchId)
                .Select(item => new MeasurementSetParameterView
                {
                    MeasurementSetId = item.MeasurementPoint.MeasurementSetId,
                    MeasurementSetName = item.MeasurementPoint.MeasurementSet.MeasurementName,
                    MeasurementPointId = item.MeasurementPointId,
                    MeasurementId = item.Id,
                    LinkedMeasurementPointId = item.MeasurementPoint.LinkedMeasurementPointId,
                    MeasurementPointOrder = item.MeasurementPoint.MeasurementSet.MeasurementPointOrder,
                    HysteresisPoint = item.MeasurementPoint.HysteresisPoint,
                    Nominal = item.MeasurementPoint.Nominal,
                    Mean = item.Mean,
                    Sd = item.SD,
                    Error = item.Error,
                    Delta = item.Delta,
                    Range = item.Range,
                    Hysteresis = item.Hysteresis
                })
                .ToListAsync();
        }
        /// <summary>
        /// Like the three-argument GetMeasurementsByOrderAsync, but only from batches whose
        /// CommencedById is the given employee.
        /// </summary>
        public async Task<List<MeasurementCommon.Domain.Models.Measurements.Measurement>> GetMeasurementsByOrderAsync(int serviceOrderId, int excludeMeasurementPointId, int toolTypeId, int employeeId)
        {
            // The employee check goes through the measurement's batch, so one order can mix rows
            // kept and dropped depending on who commenced each batch.
            return await Source
                .Where(item => item.ServiceOrderItem.ServiceOrderId == serviceOrderId)
                .Where(item => item.MeasurementPointId != excludeMeasurementPointId)
                .Where(item => item.MeasurementPoint.MeasurementSet.ToolTypeId == toolTypeId)
                .Where(item => item.MeasurementBatch.CommencedById == employeeId)
                .ToListAsync();
        }
        /// <summary>
        /// Measurements of one service order item sharing the tool type, minus one point. There is
        /// no employee filter, and the EF Core task is returned without await.
        /// </summary>
        public Task<List<MeasurementCommon.Domain.Models.Measurements.Measurement>> GetMeasurementsByOrderItemAsync(int serviceOrderItemId, int excludeMeasurementPointId, int toolTypeId)
        {
            // Filtering uses the measurement's own ServiceOrderItemId, not the batch's.
            return Source
                .Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                .Where(item => item.MeasurementPointId != excludeMeasurementPointId)
                .Where(item => item.MeasurementPoint.MeasurementSet.ToolTypeId == toolTypeId)
                .ToListAsync();
        }
        /// <summary>
        /// Same filters as the employee-aware order query, keeping only measurements whose Values
        /// are null or blank after trimming: the complement of HasMeasurementsAsync's test.
        /// </summary>
        public async Task<List<MeasurementCommon.Domain.Models.Measurements.Measurement>> GetEmptyMeasurementsByOrderAsync(int serviceOrderId, int excludeMeasurementPointId, int toolTypeId, int employeeId)
        {
            // Trim makes a value of only spaces count as empty, the same rule HasMeasurementsAsync
            // uses to count as present.
            return await Source
                .Where(item => item.ServiceOrderItem.ServiceOrderId == serviceOrderId)
                .Where(item => item.MeasurementPointId != excludeMeasurementPointId)
                .Where(item => item.MeasurementPoint.MeasurementSet.ToolTypeId == toolTypeId)
                .Where(item => item.MeasurementBatch.CommencedById == employeeId)
                .Where(item => item.Values == null || item.Values.Trim() == string.Empty)
                .ToListAsync();
        }
        /// <summary>
        /// Service order item version of GetEmptyMeasurementsByOrderAsync, with the same employee
        /// and blank-value rules.
        /// </summary>
        public async Task<List<MeasurementCommon.Domain.Models.Measurements.Measurement>> GetEmptyMeasurementsByOrderItemAsync(int serviceOrderItemId, int excludeMeasurementPointId, int toolTypeId, int employeeId)
        {
            // The five Where calls combine with AND, so a measurement must pass every one of them.
            return await Source
                .Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                .Where(item => item.MeasurementPointId != excludeMeasurementPointId)
                .Where(item => item.MeasurementPoint.MeasurementSet.ToolTypeId == toolTypeId)
                .Where(item => item.MeasurementBatch.CommencedById == employeeId)
                .Where(item => item.Values == null || item.Values.Trim() == string.Empty)
                .ToListAsync();
        }

        /// <summary>
        /// Name of the technique on the measurement's set, or null when the measurement or its
        /// technique is missing.
        /// </summary>
        public Task<string> GetTechniqueNameAsync(int measurementId)
        {
            // Only that one string column is read.
            return Source
                .Where(item => item.Id == measurementId)
                .Select(item => item.MeasurementPoint.MeasurementSet.Technique.TechniqueName)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Point-level views of a batch in display order, each with its ranges, formulas, tolerance
        /// band and tool selections. Unlike HasMeasurementsAsync, HasMeasurement here doesn't trim,
        /// so a value of only spaces counts as a measurement. The extra tolerances come in
        /// EvaluationOrder.
        /// </summary>
        public Task<List<MeasurementPointView>> GetMeasurementPointViewsAsync(int measurementBatchId)
        {
            // A point has a measurement once any of its readings holds a value.
            return _uow.MeasurementPointRepository.Source
                .Where(item => item.MeasurementSet.MeasurementBatchId == measurementBatchId)
                .OrderBy(item => item.DisplayOrder)
                .Select(item => new MeasurementPointView
                {
                    MeasurementPointId = item.Id,
                    LinkedMeasurementPointId = item.LinkedMeasurementPointId,
                    MeasurementSetId = item.MeasurementSetId,
                    StandardId = item.MeasurementSet.MeasurementBatch.StandardId,
                    MeasurementName = item.MeasurementSet.MeasurementName,
                    SpecificationName = item.SpecificationName,
                    SpecificationMode = item.SpecificationMode,
                    HasMeasurement = item.Measurements.Any(measurement => measurement.Values != null && measurement.Values != string.Empty),
                    UseExpectedValue = item.MeasurementSet.UseExpectedValue,
                    AssetRangeId = item.AssetRangeId,
                    MeasurementToolId = item.MeasurementToolId,
                    MeasurementAdditionalToolId = item.MeasurementAdditionalToolId,
                    ToolRangeSelected = item.ToolRangeSelected,
                    IsToolRangesAvailable = item.IsToolRangesAvailable,
                    ToolSecondaryRangeSelected = item.ToolSecondaryRangeSelected,
                    IsSecondaryToolRangesAvailable = item.IsSecondaryToolRangesAvailable,
                    DisplayOrder = item.DisplayOrder,
                    Nominal = item.Nominal,
                    NominalString = item.NominalString,
                    ParameterId = item.ParameterId,
                    ParameterName = item.ParameterName,
                    UnitOfMeasure = item.UnitOfMeasure,
                    DisplayFormat = item.DisplayFormat,
                    DecimalPlaces = item.DecimalPlaces,
                    ConversionMultiplier = item.ConversionMultiplier,
                    RangeMin = item.RangeMin,
                    RangeMinString = item.RangeMinString,
                    RangeMinFormula = item.RangeMinFormula,
                    RangeMax = item.RangeMax,
                    RangeMaxString = item.RangeMaxString,
                    RangeMaxFormula = item.RangeMaxFormula,
                    ToleranceType = item.ToleranceType,
                    ToleranceMode = item.ToleranceMode,
                    ToleranceUnit = item.ToleranceUnit,
                    ToleranceMinimum = item.Tolerance.Minimum,
                    ToleranceMinimumFormula = item.ToleranceMinimumFormula,
                    ToleranceMaximum = item.Tolerance.Maximum,
                    ToleranceMaximumFormula = item.ToleranceMaximumFormula,
                    IsMultiTolerance = item.IsMultiTolerance,
                    MeasurementPointToleranceViews = item.MeasurementPointTolerances
                        .OrderBy(tolerance => tolerance.EvaluationOrder)
                        .Select(tolerance => new MeasurementPointToleranceView
                        {
                            MeasurementPointToleranceId = tolerance.Id,
                            MeasurementPointId = tolerance.MeasurementPointId,
                            AccuracyClass = tolerance.AccuracyClass,
                            EvaluationOrder = tolerance.EvaluationOrder,
                            ToleranceMinimum = tolerance.Tolerance.Minimum,
                            ToleranceMaximum = tolerance.Tolerance.Maximum,
                            ToleranceMinimumRaw = tolerance.MinimumRaw,
                            ToleranceMaximumRaw = tolerance.MaximumRaw,
                            ToleranceMinimumFormula = tolerance.MinimumFormula,
                            ToleranceMaximumFormula = tolerance.MaximumFormula,
                            Precision = tolerance.Tolerance.Precision,
                            PrecisionFormula = tolerance.PrecisionFormula,
                            ResolutionCount = tolerance.Tolerance.ResolutionCount
                        })
                        .ToList(),
                    PrecisionType = item.PrecisionType,
                    Precision = item.Tolerance.Precision,
                    PrecisionFormula = item.PrecisionFormula,
                    Resolution = item.Resolution,
                    ResolutionCount = item.Tolerance.ResolutionCount,
                    Readings = item.Readings,
                    ChannelsType = item.ChannelsType,
                    ChannelCount = item.ChannelCount
                })
                .ToListAsync();
        }
    }
}
