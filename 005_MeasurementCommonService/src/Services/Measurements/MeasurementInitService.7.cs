using MediatR;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Service.Communications.Events.Measurements;
using MeasurementCommon.Service.Context;
using MeasurementCommon.Service.Extensions;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Models.Measurements.Init;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Measurements
{
    public sealed partial class MeasurementInitService : IMeasurementInitService
    {
        /// <summary>
        /// Reapplies the current configuration to the measurement sets already stored for this
        /// item. It returns without saving or publishing when the item has no tasks, no
        /// configuration applies, or no batches exist.
        /// </summary>
        private async Task ApplyMeasurementFormChangesAsync(OrderItemConfigurationView itemConfigurationView, MeasurementBatchType batchType)
        {
            if (!itemConfigurationView.AnyTasks) return;

            var measurementConfigurations = await this.GetMeasurementInitConfigurationsAsync(itemConfigurationView.ServiceOrderItemId, itemConfigurationView.AssetId, batchType, 
                                                                                             itemConfigurationView.ClientCompanyId, itemConfigurationView.CategoryId);

            if (measurementConfigurations.Empty()) return;

            // Batches of every type for the item are loaded, not only batchType. Sets and points
            // are then fetched for all of them.
            var measurementBatchIds = (
                await this._uow.MeasurementBatchRepository.GetMeasurementBatchesByItemsAsync(new[] { itemConfigurationView.ServiceOrderItemId }, false)
            ).Select(item => new { item.BatchType, item.Id }).ToList();

            if (measurementBatchIds.Empty()) return;

            var measurementSets = await this._uow.MeasurementSetRepository.GetMeasurementSetsByBatchesAsync(measurementBatchIds.Select(item => item.Id).ToArray());

            var measurementPoints = await this._uow.MeasurementPointRepository.GetMeasurementPointsByBatchesAsync(measurementBatchIds.Select(item => item.Id).ToArray());

            foreach (var measurementSet in measurementSets)
            {
                // Configurations are matched to existing sets by measurement name, ignoring case.
                // Sets with no match are left as they are, and with duplicate names the first
                // configuration wins.
                var measurementConfiguration = measurementConfigurations.FirstOrDefault(item => string.Equals(item.MeasurementName, measurementSet.MeasurementName, StringComparison.OrdinalIgnoreCase));
                if (measurementConfiguration == null) continue;

                var measurementFields = measurementConfiguration.CreateMeasurementFields();
                var setMeasurementPoints = measurementPoints.Where(item => item.MeasurementSetId == measurementSet.Id).ToList();
                // Point-dependent fields are built from the points already stored for this set, so
                // existing points are kept and not recreated. Union removes fields that appear in
                // both lists.
                var pointDependentMeasurementFields = measurementConfiguration.CreateAtEachPointMeasurementFields(setMeasurementPoints);

                measurementSet.ChangeDisplayAcceptanceCriteriaMeasurementSet(
                    measurementConfiguration,
                    measurementFields.Union(pointDependentMeasurementFields).ToList(),
                    batchType
                );
            }

            // This save runs before the conditions upsert so the changed sets are stored first.
            // The CompleteAsync after the block saves the upsert's changes, and it still runs when
            // there are no sets.
            if (measurementSets.Any())
            {
                await this._uow.CompleteAsync();

                var environmentMasks = measurementSets.Select(item => item.EnvironmentMask).Distinct().ToList();
                await this._measurementConditionService.UpsertSandboxConditionAndRelatedAsync(itemConfigurationView.ServiceOrderItemId, environmentMasks);
            }

            await this._uow.CompleteAsync();
            await this._mediator.Publish(new MeasurementSetChangesAppliedEvent(itemConfigurationView.ServiceOrderItemId));
        }

        public async Task CreateMeasurementFormAsync(MeasurementBatch measurementBatch)
        {
            this._uow.MeasurementBatchRepository.Add(measurementBatch);

            await this._uow.CompleteAsync();
        }

        public async Task CreateAuxiliaryToolAsync(IEnumerable<MeasurementTool> auxiliaryTools)
        {
            this._uow.MeasurementToolRepository.AddRange(auxiliaryTools);

            await this._uow.CompleteAsync();
        }

        /// <summary>
        /// Initializes measurement forms for the provided service order items whose AsFound or AsLeft
        /// batch is missing. Only the missing batches are created.
        /// </summary>
        /// <param name="serviceOrderItemIds">The service order item ids to evaluate for missing batches.</param>
        public async Task CreateMeasurementFormsAsync(int[] serviceOrderItemIds)
        {
            if (serviceOrderItemIds.Empty()) return;

            var batchAvailabilities = (await this._uow.MeasurementBatchRepository.GetBatchAvailabilitiesAsync(serviceOrderItemIds)).Where(item => !item.AsFoundExist || !item.AsLeftExist).ToList();
            // The filter above already keeps only rows with a missing batch, so this returns
            // exactly when that list is empty.
            if (!batchAvailabilities.Any(item => !item.AsFoundExist || !item.AsLeftExist)) return;

            var missingServiceOrderItemIds = batchAvailabilities.Select(item => item.ServiceOrderItemId).Distinct().ToArray();

            // Items without tasks drop out here. Their availability rows find no configuration and
            // are skipped in the loop below.
            var itemConfigurations = (
                await this._uow.ServiceOrderItemRepository.GetOrderItemConfigurationViewsAsync(missingServiceOrderItemIds)
            ).Where(item => item.AnyTasks).ToList();

            foreach (var batchView in batchAvailabilities)
            {
                var itemConfiguration = itemConfigurations.FirstOrDefault(item => item.ServiceOrderItemId == batchView.ServiceOrderItemId);
                if (itemConfiguration == null) continue;

                // Creating the AsFound and AsLeft batches that are missing
                if (!batchView.AsFoundExist) await this.CreateMeasurementFormAsync(itemConfiguration, MeasurementBatchType.AsFound, this._measurementContext.Company.UseMetConnectIntegration);
                if (!batchView.AsLeftExist) await this.CreateMeasurementFormAsync(itemConfiguration, MeasurementBatchType.AsLeft, this._measurementContext.Company.UseMetConnectIntegration);
            }
        }

        public async Task<bool> IsMeasurementBatchExistAsync(int serviceOrderItemId, MeasurementBatchType batchType)
            => await this._uow.MeasurementBatchRepository.IsMeasurementBatchExistAsync(serviceOrderItemId, batchType);

        /// <summary>
        /// A missing standard id or a result without a standard both yield a not-matched result
        /// rather than null.
        /// </summary>
        private async Task<MatchStandardResult> GetAppropriateServiceLevelStandardAsync(int? serviceLevelStandardId, int measurementPointCounts)
        {
            if (serviceLevelStandardId == null) return MatchStandardResult.CreateNotMatched();

            var result = await this.GetServiceLevelMatchStandardResultAsync(serviceLevelStandardId, measurementPointCounts);
            if (result != null && result.HasStandard())
                return result;

            return MatchStandardResult.CreateNotMatched();
        }

        /// <summary>
        /// Builds a new batch with a set per configuration in display order. It saves the batch,
        /// records environment conditions, pre-selects the specification and publishes
        /// MeasurementFormCreatedEvent.
        /// </summary>
        private async Task CreateMeasurementFormAsync(
            OrderItemConfigurationView itemConfigurationView,
            MeasurementBatchType batchType,
            bool allowToCreateEmptyMeasurementBatch = false)
        {
            if (!itemConfigurationView.AnyTasks) return;

            var measurementSetConfigurations = await this.GetMeasurementInitConfigurationsAsync(itemConfigurationView.ServiceOrderItemId,
                                                                                                itemConfigurationView.AssetId,
                                                                                                batchType,
                                                                                                itemConfigurationView.ClientCompanyId,
                                                                                                itemConfigurationView.CategoryId);

            if (measurementSetConfigurations.Empty()) return;

            var displayOrder = 0;
            var executorFullName = this._measurementContext.Employee.AliasFullName;
            var employeeId = this._measurementContext.Employee.Id;
            var performedAt = this._measurementContext.ClientLocalTime;
            var channelCount = itemConfigurationView.GetChannelCountOrDefault();

            var measurementSets = new List<MeasurementSet>();

            var measurementBatch = MeasurementBatch.Create(batchType, itemConfigurationView.ServiceOrderItemId, itemConfigurationView.GetStandardGroupName(batchType));
            var anyMeasurementConfigurationEnabled = measurementSetConfigurations.Any(item => item.IsMetConnectionEnabled);

            foreach (var measurementSetConfiguration in measurementSetConfigurations.OrderBy(item => item.DisplayOrder))
            {
                // A null point count means the configuration does not apply to this batch type,
                // and zero means it applies without points. Both cases produce no set.
                var currentNumPoints = measurementSetConfiguration.GetPoints(batchType);
                if (!currentNumPoints.HasValue) continue;

                if (currentNumPoints != 0)
                {
                    var measurementPoints = CreateMeasurementPoints(measurementBatch, employeeId, executorFullName, performedAt, itemConfigurationView.ServiceOrderItemId, 
                                                                    channelCount, currentNumPoints.Value, measurementSetConfiguration);

                    var measurementFields = measurementSetConfiguration.CreateMeasurementFields();
                    var pointDependentMeasurementFields = measurementSetConfiguration.CreateAtEachPointMeasurementFields(measurementPoints);

                    var measurementSet = measurementSetConfiguration.CreateMeasurementSet(measurementBatch, measurementPoints, measurementFields.Union(pointDependentMeasurementFields).ToList(), batchType, displayOrder);

                    measurementSets.Add(measurementSet);
                    // displayOrder advances only for sets actually created, so it stays gapless.
                    // For example, configurations with 3, 0 and 2 points give sets ordered 0 and
                    // 1.
                    displayOrder++;
                }
            }

            // An empty batch is stored only when the caller allows it and at least one
            // configuration is enabled for the connection. This keeps the batch even when every
            // configuration is skipped or has zero points.
            if (allowToCreateEmptyMeasurementBatch && anyMeasurementConfigurationEnabled)
                this._uow.MeasurementBatchRepository.Add(measurementBatch);

            if (measurementSets.Any())
            {
                this._uow.MeasurementSetRepository.AddRange(measurementSets);

                // Sets are saved before the conditions upsert, so the batch and sets exist when
                // related condition rows are written. The later CompleteAsync saves what the
                // upsert added, and it also saves a lone empty batch.
                await this._uow.CompleteAsync();

                // Each distinct environment mask is passed once. For example, sets with masks A, A
                // and B send [A, B].
                var environmentMasks = measurementSets.Select(item => item.EnvironmentMask).Distinct().ToList();
                await this._measurementConditionService.UpsertSandboxConditionAndRelatedAsync(itemConfigurationView.ServiceOrderItemId, environmentMasks);
            }

            await this._uow.CompleteAsync();

            // The batch is added to the unit of work only through its sets, or when an empty batch
            // is allowed. Otherwise it is never saved and its Id stays 0, so specification
            // pre-selection is skipped.
            if (measurementBatch.Id > 0)
            {
                await this.PreSelectSpecificationAsync(measurementBatch.Id);
            }

            // The event is published even when nothing was created, as long as configurations
            // exist.
            await this._mediator.Publish(new MeasurementFormCreatedEvent(itemConfigurationView.AssetId, itemConfigurationView.ServiceOrderItemId));
        }
            /// <summary>
        /// Matches the specifications of the service level standard against the point count.
        /// </summary>
        private async Task<MatchStandardResult> GetServiceLevelMatchStandardResultAsync(int? serviceLevelStandardId, int measurementPointCounts)
        {
            var specificationStandardViews = await this._uow.StandardRepository.GetSpecificationStandardViewsAsync(serviceLevelStandardId.GetValueOrDefault());

            return await specificationStandardViews.MatchStandardByPointsCountAsync(this._uow.StandardRepository.GetMeasurementStandardViewAsync, measurementPointCounts);
        }

        /// <summary>
        /// Matches the standards of the batch type's standard group (as left for an as-left batch,
        /// as found otherwise) for the asset's product and the client and vendor companies
        /// against the point count; no group gives a not-matched result.
        /// </summary>
        private async Task<MatchStandardResult> GetAppropriateStandardAsync(int assetId, int? asFoundStandardGroupId, int? asLeftStandardGroupId, int serviceOrderItemId,
            int clientCompanyId, int vendorCompanyId, int measurementPointCounts, MeasurementBatchType batchType)
        {
            var standardGroupId = batchType == MeasurementBatchType.AsLeft ? asLeftStandardGroupId : asFoundStandardGroupId;
            if (!standardGroupId.HasValue) return MatchStandardResult.CreateNotMatched();

            var asset = await this._uow.AssetRepository.FindAsync(assetId);
            var specificationStandardViews = await this._uow.StandardRepository.GetSpecificationStandardViewsAsync(standardGroupId.Value, new[] { clientCompanyId, vendorCompanyId }, asset?.ProductId ?? 0);

            return await specificationStandardViews.MatchStandardByPointsCountAsync(this._uow.StandardRepository.GetMeasurementStandardViewAsync, measurementPointCounts);
        }
    }
}
