/*
 * Reads and updates measurement batches through the unit of work's batch repository, with employee
 * and client-local time taken from the measurement context. Read methods pass straight through to
 * repository queries. Write methods load the tracked batch entity, change its fields and then
 * persist everything with one CompleteAsync call. Both result-update entry points feed one private
 * overload, which rebuilds each batch's result from its result views in a single save.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Service.Context;
using MeasurementCommon.Service.Extensions;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Measurements
{
    public sealed class MeasurementBatchService : IMeasurementBatchService
    {
        /// <summary>
        /// Unit of work that supplies the batch repository and commits the tracked changes made by
        /// every write method in this class.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;
        /// <summary>
        /// Gives the current employee for commencement and the client-local time stamped onto
        /// commencement and entry dates.
        /// </summary>
        private readonly IMeasurementContext _measurementContext;

        public MeasurementBatchService(IMeasurementUnitOfWork uow, IMeasurementContext measurementContext)
        {
            _uow = uow;
            _measurementContext = measurementContext;
        }

        /// <summary>
        /// Returns the repository's tuple unchanged; its two integers are not interpreted here.
        /// </summary>
        public async Task<(int, int, MeasurementBatchType)> GetMeasurementBatchInfoAsync(int measurementBatchId) =>
            await _uow.MeasurementBatchRepository.GetMeasurementBatchInfoAsync(measurementBatchId);
       
        public async Task<MeasurementBatchType> GetMeasurementBatchTypeAsync(int measurementBatchId) =>
            await _uow.MeasurementBatchRepository.GetMeasurementBatchTypeAsync(measurementBatchId);      

        /// <summary>
        /// A missing batch is ignored rather than raising, and a found one goes through the same
        /// list-based update as the multi-id overload.
        /// </summary>
        public async Task UpdateMeasurementBatchResultAsync(int measurementBatchId)
        {
            var measurementBatch = await _uow.MeasurementBatchRepository.FindAsync(measurementBatchId);

            if (measurementBatch == null)
                return;

            await UpdateMeasurementBatchesResultAsync(new List<MeasurementBatch> { measurementBatch });
        }

        /// <summary>
        /// An empty query result returns early, so no views are queried and nothing is saved.
        /// </summary>
        public async Task UpdateMeasurementBatchesResultAsync(int[] measurementBatchIds)
        {
            var measurementBatches = await _uow.MeasurementBatchRepository.GetMeasurementBatchesAsync(measurementBatchIds);

            if (!measurementBatches.Any())
                return;

            await UpdateMeasurementBatchesResultAsync(measurementBatches);
        }

        /// <summary>
        /// Batches that have no result views are not in any group, so their BatchResult keeps its
        /// old value. The save still runs, even if no result changed.
        /// </summary>
        private async Task UpdateMeasurementBatchesResultAsync(List<MeasurementBatch> measurementBatches)
        {
            // Distinct stops one id that appears twice in the list from being sent to the view
            // query twice.
            int[] measurementBatchIds = measurementBatches.Select(item => item.Id).Distinct().ToArray();
            var measurementBatchResultViews = await _uow.MeasurementBatchRepository.GetAllMeasurementBatchResultViewsAsync(measurementBatchIds);

            var groupedMeasurementBatchResultViews = measurementBatchResultViews.GroupBy(item => item.MeasurementBatchId);

            foreach (var groupedViews in groupedMeasurementBatchResultViews)
            {
                // First takes the earliest batch with the key, so a second list entry with the
                // same id is not updated. Every key comes from views queried by these ids.
                var measurementBatch = measurementBatches.First(item => item.Id == groupedViews.Key);

                // The whole result depends on the grouped views for one batch, which are handed to
                // MeasurementUtil to combine into a single value.
                var calculatedResult = MeasurementUtil.GetTotalMeasurementResult(groupedViews.ToList());
                measurementBatch.BatchResult = calculatedResult;
            }

            await _uow.CompleteAsync(false);
        }

        public async Task<ChangeSpecificationView> GetChangeSpecificationViewAsync(int measurementBatchId)  =>
            await _uow.MeasurementBatchRepository.GetChangeSpecificationViewAsync(measurementBatchId);

        public async Task ResetMeasurementBatchResultAsync(int measurementBatchId)
        {
            var measurementBatch = await _uow.MeasurementBatchRepository.FindAsync(measurementBatchId);

            // Clears both the result and the entry data on the entity, then saves them together in
            // one commit.
            measurementBatch.ResetResult();
            measurementBatch.ResetEntryData();

            await _uow.CompleteAsync(false);
        }

        /// <summary>
        /// Overwrites all four standard fields on the batch together, so passing null for any one
        /// of them clears it.
        /// </summary>
        public async Task UpdateStandardAsync(int measurementBatchId, int standardId, string standardTitle, string standardSubtitle, string standardGroup)
        {
            var measurementBatch = await _uow.MeasurementBatchRepository.FindAsync(measurementBatchId);

            measurementBatch.StandardId = standardId;
            measurementBatch.StandardTitle = standardTitle;
            measurementBatch.StandardSubtitle = standardSubtitle;
            measurementBatch.StandardGroup = standardGroup;

            await _uow.CompleteAsync(false);
        }

        public async Task CommenceWorkAsync(int measurementBatchId)
        {
            MeasurementBatch measurementBatch = await _uow.MeasurementBatchRepository.FindAsync(measurementBatchId);

            int employeeId = _measurementContext.Employee.Id;

            // Returns early without saving if the current employee has already commenced this
            // batch.
            if (measurementBatch.CommencedById == employeeId)
                return;

            // Work can only be claimed while the result is Incomplete. If another employee
            // commenced earlier, their id and time are overwritten by this one.
            if (measurementBatch.BatchResult != MeasurementBatchResult.Incomplete)
                return;

            measurementBatch.CommencedById = employeeId;
            measurementBatch.CommencedOn = _measurementContext.ClientLocalTime;

            await _uow.CompleteAsync(false);
        }

        public async Task<MeasurementBatchResult> GetMeasurementBatchResultAsync(int measurementBatchId) =>
            await _uow.MeasurementBatchRepository.GetMeasurementBatchResultAsync(measurementBatchId);

        public async Task<int> GetMeasurementBatchIdByServiceOrderItemAsync(int serviceOrderItemId, MeasurementBatchType batchType) =>
            await _uow.MeasurementBatchRepository.GetMeasurementBatchIdByServiceOrderItemAsync(serviceOrderItemId, batchType);

        public async Task<int> GetOrderItemIdByBatchAsync(int measurementBatchId) =>
            await _uow.MeasurementBatchRepository.GetServiceOrderItemIdAsync(measurementBatchId);        

        /// <summary>
        /// Returns the repository task directly instead of awaiting it, so the caller awaits the
        /// same task.
        /// </summary>
        public Task<MeasurementBatchModel> GetMeasurementBatchModelAsync(int measurementBatchId) =>
            _uow.MeasurementBatchRepository.GetMeasurementBatchModelAsync(measurementBatchId);                 

        public Task<string> GetStandardGroupAsync(int measurementBatchId) =>
            _uow.MeasurementBatchRepository.GetStandardGroupAsync(measurementBatchId);          

        public async Task UpdateEntryDateAsync(int measurementBatchId)
        {
            var measurementBatch = await _uow.MeasurementBatchRepository.FindAsync(measurementBatchId);

            // FirstEntryOn is only set when it is empty, so later calls leave it as it is and only
            // move LastEntryOn forward. On the first call, both take the client-local time.
            if (!measurementBatch.FirstEntryOn.HasValue)
                measurementBatch.FirstEntryOn = _measurementContext.ClientLocalTime;

            measurementBatch.LastEntryOn = _measurementContext.ClientLocalTime;

            await _uow.CompleteAsync(false);
        }
    }
}
