/*
 * Deletes measurement data belonging to service order items at three levels: whole order items,
 * measurement batches, or chosen measurement sets inside one batch. The order-item and set paths
 * load entities through the unit of work's repositories, stage them with RemoveRange and then call
 * CompleteAsync(false) once. The batch path instead runs chunked repository deletes inside a
 * read-committed transaction. After commit it publishes a DeletedItemEvent listing every removed
 * id, then cleans up tools and conditions for the affected order items.
 * DeleteNotServicedMeasurementsAndRelatedAsync only picks batch ids and hands them to the batch
 * path.
 */
using MediatR;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Exceptions;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Shared.Communications.Events;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Resources;
using MeasurementCommon.Service.Context;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Service.Services.Settings.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MeasurementCommon.Storage.Specifications.Measurements;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Measurements
{
    public sealed partial class MeasurementInitService : 
        IMeasurementInitService
    {
        /// <summary>
        /// Shared by every method here; it supplies the repositories and also CompleteAsync and
        /// BeginTransaction.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;
        /// <summary>
        /// Used only to publish the DeletedItemEvent after a batch deletion commits.
        /// </summary>
        private readonly IMediator _mediator;
        private readonly IMeasurementConditionService _measurementConditionService;
        /// <summary>
        /// Supplies the company id stamped on each DeletedItemEvent entry.
        /// </summary>
        private readonly IMeasurementContext _measurementContext;
        private readonly ISettingService _settingService;

        public MeasurementInitService(
            IMeasurementUnitOfWork uow,
            IMediator mediator,
            IMeasurementConditionService measurementConditionService,
            IMeasurementContext measurementContext,
            ISettingService settingService)
        {
            _uow = uow;
            _mediator = mediator;
            _measurementConditionService = measurementConditionService;
            _settingService = settingService;
            _measurementContext = measurementContext;
        }
        public async Task DeleteNotServicedMeasurementsAndRelatedAsync(int[] serviceOrderItemIds)
        {
            // Returns early when there are no ids, so no repository query runs.
            if (serviceOrderItemIds.Empty()) return;
            // The batch ids the repository returns for these items go through the batch deletion,
            // so they also produce the deletion event and the tool and condition cleanup.
            var toDelete = await _uow.MeasurementBatchRepository.GetMeasurementBatchIdsNotServicedAsync(serviceOrderItemIds);
            await DeleteMeasurementBatchesAndRelatedAsync(toDelete);
        }
        public async Task DeleteMeasurementSetsAndRelatedAsync(int measurementBatchId, int[] measurementSetIdsToDelete)
        {
            if (measurementSetIdsToDelete.Empty()) return;
            // Identity views for the whole batch are loaded once; both the point ids and the
            // condition ids below are filtered from this one list in memory.
            var identifyViews = await _uow.MeasurementRepository.GetMeasurementIdentityViewsByBatchAsync(measurementBatchId);
            // Example: views (set 1, point 10, condition 5), (set 1, point 11, no condition) and
            // (set 2, point 10, condition 6); deleting set 1 yields points [10, 11] here and
            // conditions [5] below.
            var measurementPointIds = identifyViews
                .Where(item => measurementSetIdsToDelete.Contains(item.MeasurementSetId))
                .Select(item => item.MeasurementPointId)
                .Distinct()
                .ToArray();
            // Points of the chosen sets are handled before their conditions, fields and sets are
            // staged for removal.
            await DeleteMeasurementPointsAndRelatedAsync(measurementBatchId, measurementPointIds);
            // Views without a condition are skipped through HasValue, so reading Value never hits
            // a null.
            var measurementConditionIds = identifyViews
                .Where(item => measurementSetIdsToDelete.Contains(item.MeasurementSetId) && item.MeasurementConditionId.HasValue)
                .Select(item => item.MeasurementConditionId.Value)
                .Distinct()
                .ToArray();
            var measurementConditions = await _uow.MeasurementConditionRepository.GetMeasurementConditionsAsync(measurementConditionIds);
            _uow.MeasurementConditionRepository.RemoveRange(measurementConditions);
            var measurementFields = await _uow.MeasurementFieldRepository.GetMeasurementFieldsByMeasurementSetIdsAsync(measurementSetIdsToDelete.ToList());
            _uow.MeasurementFieldRepository.RemoveRange(measurementFields);
            // Sets are fetched by their ids and the batch id together, so set ids are only matched
            // within the given batch.
            var measurementSets = await _uow.MeasurementSetRepository.GetMeasurementSetsAsync(measurementSetIdsToDelete, measurementBatchId);
            _uow.MeasurementSetRepository.RemoveRange(measurementSets);
            // One CompleteAsync(false) follows all the RemoveRange calls above, so the unit of
            // work applies the staged removals together.
            await _uow.CompleteAsync(false);
        }
        public async Task DeleteMeasurementsAndRelatedAsync(int[] serviceOrderItemIds)
        {
            // Checks null and empty explicitly and returns before any repository call.
            if (serviceOrderItemIds == null || !serviceOrderItemIds.Any()) return;
            var measurementBatches = await _uow.MeasurementBatchRepository.GetMeasurementBatchesByItemsAsync(serviceOrderItemIds, false);
            var measurementTools = await _uow.MeasurementToolRepository.GetMeasurementToolsByItemsAsync(serviceOrderItemIds);

            var measurementPoints = await _uow.MeasurementPointRepository.GetMeasurementPointsByItemsAsync(serviceOrderItemIds);
            var measurementPointIds = measurementPoints.Select(item => item.Id).ToArray();
            // Tool ranges are found through the point ids loaded just above, not through the order
            // item ids.
            var measurementPointToolRanges = await _uow.MeasurementPointToolRangeRepository.GetByMeasurementPointIdsAsync(measurementPointIds);

            var measurementSets = await _uow.MeasurementSetRepository.GetMeasurementSetsByItemsAsync(serviceOrderItemIds);
            var measurementSetIds = measurementSets.Select(item => item.Id).ToList();
            // Fields are likewise found through the ids of the sets loaded above.
            var measurementFields = await _uow.MeasurementFieldRepository.GetMeasurementFieldsByMeasurementSetIdsAsync(measurementSetIds.ToList());

            var measurementConditions = await _uow.MeasurementConditionRepository.GetMeasurementConditionsByItemsAsync(serviceOrderItemIds);
            // Measurements are selected through a specification built from the order item ids.
            var measurements = await _uow.MeasurementRepository.GetMeasurementsAsync(new OrderItemsMeasurementSpecification(serviceOrderItemIds));

            // Removals are staged from measurements outward to batches and tools; keep this order
            // when adding entity types.
            _uow.MeasurementRepository.RemoveRange(measurements);
            _uow.MeasurementConditionRepository.RemoveRange(measurementConditions);
            _uow.MeasurementPointToolRangeRepository.RemoveRange(measurementPointToolRanges);
            _uow.MeasurementPointRepository.RemoveRange(measurementPoints);
            _uow.MeasurementFieldRepository.RemoveRange(measurementFields);
            _uow.MeasurementSetRepository.RemoveRange(measurementSets);
            _uow.MeasurementBatchRepository.RemoveRange(measurementBatches);
            _uow.MeasurementToolRepository.RemoveRange(measurementTools);

            await _uow.CompleteAsync(false);
        }
        public async Task DeleteMeasurementBatchesAndRelatedAsync(int[] measurementBatchIds)
        {
            // Order item ids are read before anything is deleted, because the batch rows that link
            // to them are removed below; they are needed for the final cleanup. If none are found,
            // the method returns and the given batches stay untouched.
            var serviceOrderItemIds = await _uow.MeasurementBatchRepository
                .GetServiceOrderItemIdsByMeasurementBatchesAsync(measurementBatchIds);
            if (serviceOrderItemIds.Empty()) return;

            // Filled inside the transaction but published only after the using block ends, so
            // subscribers hear only about committed deletions.
            var deletedItemEventItems = new List<DeletedItemEventItem>();
            // If any delete below throws, Commit is never reached, the transaction is disposed
            // uncommitted, and no event is published.
            using (IDbTransaction transaction = _uow.BeginTransaction(IsolationLevel.ReadCommitted))
            {
                // Condition and measurement ids are collected before their rows are deleted,
                // because they are needed afterwards for the event.
                var measurementConditionIds = await _uow
                    .MeasurementConditionRepository.GetMeasurementConditionIdsByBatchesAsync(measurementBatchIds);
                var measurementIds = await _uow.MeasurementRepository
                    .GetMeasurementIdsAsync(new MeasurementInMeasurementBatchesSpecification(measurementBatchIds));

                // Ids are deleted in chunks of 1000 to bound each call's size; 2500 ids give three
                // calls of 1000, 1000 and 500.
                foreach (var measurementIdsBatch in CollectionExtension.Split(measurementIds, 1000))
                {
                    await _uow.MeasurementRepository.DeleteMeasurementsAsync(measurementIdsBatch.ToArray());
                }

                foreach (var measurementConditionIdsBatch in CollectionExtension.Split(measurementConditionIds, 1000))
                {
                    await _uow.MeasurementConditionRepository
                        .DeleteMeasurementConditionsAsync(measurementConditionIdsBatch.ToArray());
                }

                // Field ids are read only for the event; the delete itself goes by batch id.
                var measurementFieldIds = await _uow.MeasurementFieldRepository
                    .GetMeasurementFieldIdsByBatchesAsync(measurementBatchIds);

                // Fields are deleted by chunks of batch ids rather than by the field ids just
                // read.
                foreach (var batch in CollectionExtension.Split(measurementBatchIds, 1000))
                {
                    await _uow.MeasurementFieldRepository
                        .DeleteMeasurementFieldsByBatchAsync(batch.ToArray());
                }

                // Tool range ids are read before deletion, again only for the event.
                var measurementPointToolRangeIds = await _uow.MeasurementPointToolRangeRepository
                    .GetMeasurementPointToolRangeIdsByBatchesAsync(measurementBatchIds);

                foreach (var batch in CollectionExtension.Split(measurementBatchIds, 1000))
                {
                    await _uow.MeasurementPointToolRangeRepository
                        .DeleteMeasurementPointToolRangeByBatchAsync(batch.ToArray());
                }

                // Point and set ids must be read now, while the batches still link to them; after
                // the deletes below they would come back empty.
                var measurementPointIds = await _uow.MeasurementPointRepository
                    .GetMeasurementPointIdsByBatchesAsync(measurementBatchIds);

                var measurementSetIds = await _uow.MeasurementSetRepository
                    .GetMeasurementSetIdsByBatchesAsync(measurementBatchIds);

                // Points, then sets, then batches are deleted in that sequence, after the
                // measurements, conditions, fields and tool ranges above.
                foreach (var batch in CollectionExtension.Split(measurementBatchIds, 1000))
                {
                    await _uow.MeasurementPointRepository.DeleteMeasurementPointsByBatchAsync(batch.ToArray());
                }

                foreach (var batch in CollectionExtension.Split(measurementBatchIds, 1000))
                {
                    await _uow.MeasurementSetRepository.DeleteMeasurementSetsByBatchAsync(batch.ToArray());
                }

                foreach (var batch in CollectionExtension.Split(measurementBatchIds, 1000))
                {
                    await _uow.MeasurementBatchRepository.DeleteMeasurementBatchesAsync(batch.ToArray());
                }

                // Commits all the deletes at once; the event items are built only after this
                // point.
                transaction.Commit();

                // Each entry pairs the current company id with a lookup type and one id; 2
                // conditions and 3 measurements give five entries so far.
                deletedItemEventItems.AddRange(measurementConditionIds.Select(item => DeletedItemEventItem
                    .Create(_measurementContext.Company.Id, DeletedItemLookup.MeasurementCondition, item)));
                deletedItemEventItems.AddRange(measurementIds.Select(item => DeletedItemEventItem
                    .Create(_measurementContext.Company.Id, DeletedItemLookup.Measurement, item)));
                deletedItemEventItems.AddRange(measurementFieldIds.Select(item => DeletedItemEventItem
                    .Create(_measurementContext.Company.Id, DeletedItemLookup.MeasurementField, item)));
                deletedItemEventItems.AddRange(measurementPointIds.Select(item => DeletedItemEventItem
                    .Create(_measurementContext.Company.Id, DeletedItemLookup.MeasurementPoint, item)));
                deletedItemEventItems.AddRange(measurementPointToolRangeIds.Select(item => DeletedItemEventItem
                    .Create(_measurementContext.Company.Id, DeletedItemLookup.MeasurementPointToolRange, item)));
                deletedItemEventItems.AddRange(measurementSetIds.Select(item => DeletedItemEventItem
                    .Create(_measurementContext.Company.Id, DeletedItemLookup.MeasurementSet, item)));
                // Batch entries come from the ids passed in, not from a query, so ids with no
                // matching row still appear in the event.
                deletedItemEventItems.AddRange(measurementBatchIds.Select(item => DeletedItemEventItem
                    .Create(_measurementContext.Company.Id, DeletedItemLookup.MeasurementBatch, item)));
            }

            // The publish runs after the transaction ends, so a handler failure cannot roll back
            // the deletion; cleanup then uses the order item ids captured at the start.
            await _mediator.Publish(new DeletedItemEvent(deletedItemEventItems));
            await CleanUpToolsAndConditionsAsync(serviceOrderItemIds);
        }
        /// <summary>
        /// Loads the tools the repository returns as redundant auxiliaries for the items, stages
        /// their removal and saves with CompleteAsync(false).
        /// </summary>
        private async Task CleanUpAuxiliaryToolsAsync(int[] serviceOrderItemIds)
        {
            var auxiliaryTools = await _uow.MeasurementToolRepository.GetRedundantAuxiliaryToolsAsync(serviceOrderItemIds);
            _uow.MeasurementToolRepository.RemoveRange(auxiliaryTools);
            await _uow.CompleteAsync(false);
        }
        /// <summary>
        /// Same pattern for tools the repository returns as unassigned to the given items.
        /// </summary>
        private async Task CleanUpMeasurementToolsAsync(int[] serviceOrderItemIds)
        {
            var measurementTools = await _uow.MeasurementToolRepository.GetNotAssignedMeasurementToolsAsync(serviceOrderItemIds);
            _uow.MeasurementToolRepository.RemoveRange(measurementTools); 
            await _uow.CompleteAsync(false);
        }
        /// <summary>
        /// Deletes directly through one repository call; unlike the two cleanups above, it has no
        /// CompleteAsync step.
        /// </summary>
        private async Task CleanUpLostConditionsAsync(int[] serviceOrderItemIds)
        {
            await _uow.MeasurementConditionRepository.DeleteLostConditionsByItemsAsync(serviceOrderItemIds);
        }
    }
}
