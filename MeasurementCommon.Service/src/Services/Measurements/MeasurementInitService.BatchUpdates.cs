/*
 * Rebuilds a measurement batch's points from a set of specifications, copies a previous batch's
 * specifications and standard onto a current batch, deletes points with their dependent records,
 * and reapplies form changes to order items by batch type. Regeneration first creates and saves
 * the new points, then deletes the old ones and cleans up tools and conditions, so old points are
 * removed only when new ones exist. All reads and writes go through the shared unit of work
 * `_uow`, and each step commits its own changes with `CompleteAsync`. The current employee and
 * client local time come from `_measurementContext` and are stamped on created points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Models.Measurements.Init;
using Sydabex.Core.Lib.Models.Uncertainty;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Core.Lib.Utils;
using MeasurementCommon.Domain.Models;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Service.Context;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Extensions;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Persistence;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MeasurementCommon.Storage.Specifications.Measurements;

namespace MeasurementCommon.Service.Services.Measurements
{
    public sealed partial class MeasurementInitService : IMeasurementInitService
    {
        /// <summary>
        /// Collects the ids of the old points from the set views before creating anything, so the
        /// points made here are never among those deleted.
        /// </summary>
        private async Task<List<MeasurementPointView>> RegenerateMeasurementPointsFromProtocolAsync(List<MeasurementSetView> measurementSets, List<ApplySpecificationView> protocols, int measurementBatchId)
        {
            if (measurementSets.Empty())
                return new List<MeasurementPointView>();

            //Get Measurement Batch
            var measurementBatch = await _uow.MeasurementBatchRepository.FindAsync(measurementBatchId);

            //Create new Measurement Points using Protocol
            var newMeasurementPoints = await CreateMeasurementPointsFromProtocolAsync(measurementSets, protocols, measurementBatch);

            // When no points were produced, the old points, tools and conditions are left
            // untouched and the empty list is returned.
            if (newMeasurementPoints.Empty())
                return newMeasurementPoints;

            //Create Id collection of Measurement Points to be deleted
            var measurementPointIdsToDelte = measurementSets.SelectMany(item => item.MeasurementPoints.Select(point => point.MeasurementPointId)).ToArray();
           
            // The ids come from the views passed in, which were loaded before the new points
            // existed.
            await DeleteMeasurementPointsAndRelatedAsync(measurementBatchId, measurementPointIdsToDelte);
            // Clean-up covers only the order item that owns this batch.
            await CleanUpToolsAndConditionsAsync(new[] { measurementBatch.ServiceOrderItemId });

            return newMeasurementPoints;
        }

        /// <summary>
        /// Builds point views from the specifications, saves one group of points per set, then
        /// writes the saved point ids back into the views.
        /// </summary>
        private async Task<List<MeasurementPointView>> CreateMeasurementPointsFromProtocolAsync(List<MeasurementSetView> measurementSets, List<ApplySpecificationView> protocols, MeasurementBatch measurementBatch)
        {
            //Create attribute names of Measurement Sets
            var measurementAttributeNamesMax = measurementSets.Select(item => MeasurementUtil.ComposeMeasurementAttributeName(item, "{0}:Max"));
            var measurementAttributeNamesMin = measurementSets.Select(item => MeasurementUtil.ComposeMeasurementAttributeName(item, "{0}:Min"));
            // Union drops duplicates, so two sets that compose the same attribute name ask for it
            // only once.
            var measurementAttributeNames = measurementAttributeNamesMax.Union(measurementAttributeNamesMin).ToList();
            // "Channels" is requested alongside the per-set Max and Min names.
            measurementAttributeNames.Add("Channels");

            //Get matched asset attributes
            var assetId = await _uow.MeasurementBatchRepository.GetAssetIdByBatchAsync(measurementBatch.Id);
            // Only attributes whose names are in the list are returned for the batch's asset.
            var attributes = await _uow.AssetAttributeRepository.GetAssetFallbackAttributeViewsAsync(assetId, measurementAttributeNames);
            
            //Build measurement init configurations
            var orderItemConfiguration = await _uow.ServiceOrderItemRepository.GetOrderItemConfigurationViewAsync(measurementBatch.ServiceOrderItemId);
            // The configurations depend on the batch type, so AsFound and AsLeft batches of the
            // same item can receive different settings.
            var configurations = await GetMeasurementInitConfigurationsAsync(measurementBatch.ServiceOrderItemId, assetId, 
                                                                             measurementBatch.BatchType, orderItemConfiguration.ClientCompanyId, 
                                                                             orderItemConfiguration.CategoryId);
            
            //Build Measurement Points from Protocol
            var measurementPointViews = MeasurementSpecificationUtils.CopySpecifications(measurementSets, protocols, attributes, configurations, measurementBatch.BatchType);

            //Get ServiceOrderItem's Sandbox Condition
            var sandboxCondition = await _uow.MeasurementConditionRepository.GetSandboxConditionByItemAsync(measurementBatch.ServiceOrderItemId, true);

            //Create Measurement Points in DB
            var newMeasurementPoints = new List<(int measurementSetId, List<MeasurementPoint> measurementPoints)>();
            
            // Every set gets an entry in newMeasurementPoints, even one with no applied
            // specifications, so the lookup below finds each set.
            foreach (var measurementSet in measurementSets)
            {   
                //Select specs which are applied and related to current Measurement Set
                var specifications = measurementPointViews.Where(item => item.Item2.SpecificationApplied).Where(item => item.Item2.MeasurementSetId == measurementSet.MeasurementSetId).ToList();
                
                // Only specifications marked as applied for this set are passed, in the same order
                // the second loop uses.
                var measurementPoints = CreateMeasurementPoints(measurementBatch, _measurementContext.Employee.Id, 
                                                                _measurementContext.Employee.AliasFullName, 
                                                                _measurementContext.ClientLocalTime, 
                                                                measurementBatch.ServiceOrderItemId, measurementSet.DefaultParameterId,
                                                                measurementSet.MeasurementSetId, measurementSet.EnvironmentMask,
                                                                sandboxCondition, specifications);
                newMeasurementPoints.Add((measurementSet.MeasurementSetId, measurementPoints));
            }

            // Saves the created points before the loop below reads their Id values.
            _ = await _uow.CompleteAsync();

            //Update unique properties after having Measurement Points created
            foreach (var measurementSet in measurementSets)
            {
                //Select specs which are applied and related to current Measurement Set
                var specifications = measurementPointViews.Where(item => item.Item2.SpecificationApplied).Where(item => item.Item2.MeasurementSetId == measurementSet.MeasurementSetId).ToList();

                // Matches by set id, because both loops walk measurementSets in the same order and
                // build the same filtered list.
                var result = newMeasurementPoints.FirstOrDefault(item => item.measurementSetId == measurementSet.MeasurementSetId);

                // Pairs by position: the i-th applied specification of a set receives the Id of
                // the i-th point created for that set.
                for (var i = 0; i < specifications.Count; i++)
                    specifications[i].Item2.MeasurementPointId = result.measurementPoints[i].Id;
            }

            // Returns every view from CopySpecifications, including views that were not applied;
            // those views get no point id here.
            return measurementPointViews.Select(item => item.Item2).ToList();
        }

        /// <summary>
        /// Uses the previous batch's specifications, filtered by the current batch's client vendor,
        /// to rebuild the current batch's points, then copies the previous batch's standard across.
        /// </summary>
        public async Task<SelectSpecificationResult> ApplyPrevMeasurementBatchAsync(int prevMeasurementBatchId, int measurementBatchId)
        {   
            //Get current MeasurementBatch's Client's Vender
            var clientVenderId = await _uow.ClientVendorRepository.GetClientVendorIdByBatchAsync(measurementBatchId);

            //Retrieve Prev Applied Specification Views
            var specificationViews = await _uow.SpecificationRepository.GetPreviousAppliedSpecificationViewsAsync(prevMeasurementBatchId, clientVenderId);

            //Retrieve Current Measurement Sets
            var measurementSets = await _uow.MeasurementSetRepository.GetMeasurementSetViewsByBatchAsync(measurementBatchId);

            //Regenerate Measurement Points of Measurement Sets
            var newMeasurementPoints = await RegenerateMeasurementPointsFromProtocolAsync(measurementSets, specificationViews, measurementBatchId);

            //Set Standard 
            var standardId = await _uow.MeasurementBatchRepository.GetStandardIdByBatchAsync(prevMeasurementBatchId);
            // A null standard id on the previous batch is passed on as 0.
            await UpdateStandardAsync(standardId.GetValueOrDefault(), measurementBatchId);
            
            // The result is built from the regenerated views, so an empty list is converted when
            // the batch has no sets.
            return newMeasurementPoints.ToApplySpecificationResult();
        }

        /// <summary>
        /// Returns without changes when either the standard view or the batch is not found, so a
        /// partial update is never written.
        /// </summary>
        private async Task UpdateStandardAsync(int standardId, int measurementBatchId)
        {
            //Get Shared Standard
            var standardView = await _uow.StandardRepository.GetMeasurementStandardViewAsync(standardId);
            if (standardView is null)
                return;
            
            //Get Current Measurement Batch
            var measurementBatch = await _uow.MeasurementBatchRepository.FindAsync(measurementBatchId);
            if (measurementBatch is null)
                return;

            //Update Measurement Batch's Standard
            measurementBatch.StandardId = standardId;
            // Title, subtitle and group are copied onto the batch rather than read through the
            // standard each time.
            measurementBatch.StandardTitle = standardView.StandardTitle;
            measurementBatch.StandardSubtitle = standardView.StandardSubtitle;
            measurementBatch.StandardGroup = standardView.GroupName;

            // Commits the standard change on its own, after the point regeneration was already
            // saved.
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Loads measurements, fields, tool ranges and points for the given ids first, then removes
        /// them all and saves once. An empty id array selects no measurements, fields or points.
        /// </summary>
        public async Task DeleteMeasurementPointsAndRelatedAsync(int measurementBatchId, int[] measurementPointIdsToDelete)
        {
            //Retrieve Measurement Identity Views from Measurement Batch
            var measurementIdentityViews = await _uow.MeasurementRepository.GetMeasurementIdentityViewsByBatchAsync(measurementBatchId);
            
            // When the batch has no measurements, fields, tool ranges and points are still deleted.
            // One measurement can be linked to several points, so Distinct prevents removing the
            // same measurement twice. Measurements for points in other batches are never selected,
            // because the views come only from this batch.
            var measurementIdsToDelete = measurementIdentityViews.Where(item => measurementPointIdsToDelete.Contains(item.MeasurementPointId)).Select(item => item.MeasurementId).Distinct().ToArray();

            //Retrieve Measurement Fields
            var measurementFields = await _uow.MeasurementFieldRepository.GetMeasurementFieldsByPointsAsync(measurementPointIdsToDelete);

            //Get Obsolete Measurement Points
            var mPoints = await _uow.MeasurementPointRepository.GetMeasurementPointsAsync(measurementPointIdsToDelete, false, false);

            //Retrieve Measurement Point Tool Ranges
            var measurementPointToolRanges = await _uow.MeasurementPointToolRangeRepository.GetByMeasurementPointIdsAsync(measurementPointIdsToDelete);

            //Retrieve Measurements by their Ids
            var measurements = await _uow.MeasurementRepository.GetMeasurementsAsync(new MeasurementsSpecification(measurementIdsToDelete));
            
            //Remove Measurements from DB
            _uow.MeasurementRepository.RemoveRange(measurements);

            //Remove Measurement Point Tool Ranges
            _uow.MeasurementPointToolRangeRepository.RemoveRange(measurementPointToolRanges);
            
            //Remove Measurement Fields
            _uow.MeasurementFieldRepository.RemoveRange(measurementFields);

            //Remove Measurement Points
            _uow.MeasurementPointRepository.RemoveRange(mPoints);

            // One commit for all four removals, so they are saved together.
            _ = await _uow.CompleteAsync();
        }

        /// <summary>
        /// Runs the four clean-ups one after another for the same order items; each call completes
        /// before the next starts.
        /// </summary>
        public async Task CleanUpToolsAndConditionsAsync(int[] serviceOrderItemIds)
        {   
            // Sandbox conditions are cleaned first, before lost conditions and tools.
            await CleanUpSandboxConditionsAsync(serviceOrderItemIds);
            await CleanUpLostConditionsAsync(serviceOrderItemIds);
            await CleanUpMeasurementToolsAsync(serviceOrderItemIds);
            await CleanUpAuxiliaryToolsAsync(serviceOrderItemIds);
        }

        /// <summary>
        /// Reapplies measurement form changes for every AsFound and AsLeft batch of the order items
        /// that match the descriptor's service level.
        /// </summary>
        public async Task ApplyChangesToMeasurementSetAndRelatedAsync(ApplyServiceLevelDescriptor descriptor)
        {           
            // A missing service level id is passed as 0.
            var serviceOrderItemIds = await _uow.ServiceOrderItemRepository.GetFilteredByLevelIdsAsync(descriptor.ServiceOrderItemIds, descriptor.ServiceLevelId.GetValueOrDefault());
            // Returns one availability row per batch view, telling whether an AsFound and an
            // AsLeft batch exist for an item.
            var batchAvailabilities = await _uow.MeasurementBatchRepository.GetBatchAvailabilitiesAsync(serviceOrderItemIds);

            // Stops when no item has an AsFound or AsLeft batch. Note that the loop below acts
            // only on batch types that exist.
            if (batchAvailabilities.All(item => item.AsFoundExist == false && item.AsLeftExist == false))
                return;

            // Distinct keeps each order item once when loading configurations, even if it appears
            // in several rows.
            var serviceOrderItemIdsToUpdate = batchAvailabilities.Select(item => item.ServiceOrderItemId).Distinct().ToArray();
            // Configurations are loaded in one call for all items instead of one query per item.
            var itemConfigurations = await _uow.ServiceOrderItemRepository.GetOrderItemConfigurationViewsAsync(serviceOrderItemIdsToUpdate);
            
            // Each row is handled on its own; if an item appeared twice, its changes would be
            // applied twice.
            foreach (var batchView in batchAvailabilities)
            {
                // Only configurations with AnyTasks set are used, so items without tasks are
                // skipped without error.
                var itemConfiguration = itemConfigurations.Where(item => item.AnyTasks).FirstOrDefault(item => item.ServiceOrderItemId == batchView.ServiceOrderItemId);
                // Each existing batch type gets its own ApplyMeasurementFormChangesAsync call,
                // with AsFound applied before AsLeft.
                if (itemConfiguration != null)
                {
                    //Apply changes for AsFound
                    if (batchView.AsFoundExist == true)
                        await ApplyMeasurementFormChangesAsync(itemConfiguration, MeasurementBatchType.AsFound);

                    //Apply changes for AsLeft
                    if (batchView.AsLeftExist == true)
                        await ApplyMeasurementFormChangesAsync(itemConfiguration, MeasurementBatchType.AsLeft);
                }
            }
        }
    }
}
