/*
 * Creates and refreshes the measurement forms of service order items: a batch per as-found or
 * as-left type, holding one measurement set per configured service measurement, with points and
 * fields. CreateMeasurementFormsAsync finds items that lack a batch of either type and, for each
 * item with tasks, calls the private CreateMeasurementFormAsync once per missing type. Both that
 * method and ApplyMeasurementFormChangesAsync first call GetMeasurementInitConfigurationsAsync,
 * which joins measurement settings, conversion rules and field definitions into one configuration
 * per service measurement. The new or changed sets are saved through the shared unit of work,
 * sandbox environment conditions are upserted for their masks, and a MediatR event is published.
 * The standard-matching helpers turn a standard or standard group plus a point count into a
 * MatchStandardResult and return a not-matched result instead of null.
 */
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
        /// Re-applies the current configuration to the existing sets of one batch type without
        /// adding or removing sets or points, so settings edited after the form was created reach
        /// it.
        /// </summary>
        private async Task ApplyMeasurementFormChangesAsync(OrderItemConfigurationView itemConfigurationView, MeasurementBatchType batchType)
        {
            // Items without tasks get no forms, so there is nothing to update.
            if (!itemConfigurationView.AnyTasks) return;

            // The configurations are loaded first because an empty list ends the method before any
            // batch data is read.
            var measurementConfigurations = await this.GetMeasurementInitConfigurationsAsync(itemConfigurationView.ServiceOrderItemId, itemConfigurationView.AssetId, batchType, 
                                                                                             itemConfigurationView.ClientCompanyId, itemConfigurationView.CategoryId);

            if (measurementConfigurations.Empty()) return;

            // Batches of every type for the item are loaded and only those of batchType are kept.
            // Sets and points are then fetched for them.
            var measurementBatchIds = (
                await this._uow.MeasurementBatchRepository.GetMeasurementBatchesByItemsAsync(new[] { itemConfigurationView.ServiceOrderItemId }, false)
            ).Select(item => new { item.BatchType, item.Id }).Where(item => item.BatchType == batchType).ToList();

            // When the item has no batch of this type, nothing is saved and no event is published.
            if (measurementBatchIds.Empty()) return;

            // Sets and points are both loaded by batch ids and are joined in memory below by
            // MeasurementSetId.
            var measurementSets = await this._uow.MeasurementSetRepository.GetMeasurementSetsByBatchesAsync(measurementBatchIds.Select(item => item.Id).ToArray());

            var measurementPoints = await this._uow.MeasurementPointRepository.GetMeasurementPointsByBatchesAsync(measurementBatchIds.Select(item => item.Id).ToArray());

            // Each set is handled on its own; a set whose measurement name has no configuration is
            // left unchanged.
            foreach (var measurementSet in measurementSets)
            {
                // The names are compared case-insensitively, so a set named "Torque" matches a
                // configuration named "TORQUE"; when two configurations share a name, the first
                // one wins.
                var measurementConfiguration = measurementConfigurations.FirstOrDefault(item => string.Equals(item.MeasurementName, measurementSet.MeasurementName, StringComparison.OrdinalIgnoreCase));
                if (measurementConfiguration == null) continue;

                var measurementFields = measurementConfiguration.CreateMeasurementFields();
                // Only this set's points are passed on, so per-point fields are built for this
                // set's points alone.
                var setMeasurementPoints = measurementPoints.Where(item => item.MeasurementSetId == measurementSet.Id).ToList();
                var pointDependentMeasurementFields = measurementConfiguration.CreateAtEachPointMeasurementFields(setMeasurementPoints);

                // The fixed fields and the per-point fields are merged with Union, which drops
                // duplicates under the fields' default equality.
                measurementSet.ChangeDisplayAcceptanceCriteriaMeasurementSet(
                    measurementConfiguration,
                    measurementFields.Union(pointDependentMeasurementFields).ToList(),
                    batchType
                );
            }

            // The changes are committed before the conditions are upserted, so the sets are saved
            // before the conditions that depend on their masks.
            if (measurementSets.Any())
            {
                await this._uow.CompleteAsync();

                // Each mask is sent once: sets with masks A, A and B give the list [A, B].
                var environmentMasks = measurementSets.Select(item => item.EnvironmentMask).Distinct().ToList();
                await this._measurementConditionService.UpsertSandboxConditionAndRelatedAsync(itemConfigurationView.ServiceOrderItemId, environmentMasks);
            }

            // This commit also runs when no set was loaded, and the event is published in that
            // case as well.
            await this._uow.CompleteAsync();
            await this._mediator.Publish(new MeasurementSetChangesAppliedEvent(itemConfigurationView.ServiceOrderItemId));
        }

        /// <summary>
        /// Saves a batch that the caller has already built, committing right away.
        /// </summary>
        public async Task CreateMeasurementFormAsync(MeasurementBatch measurementBatch)
        {
            this._uow.MeasurementBatchRepository.Add(measurementBatch);

            await this._uow.CompleteAsync();
        }

        /// <summary>
        /// Adds all the tools in one range and commits them together.
        /// </summary>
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
            // An empty id array returns before any query is made.
            if (serviceOrderItemIds.Empty()) return;

            // Items that already have both batches are dropped, so each remaining row is missing
            // at least one type.
            var batchAvailabilities = (await this._uow.MeasurementBatchRepository.GetBatchAvailabilitiesAsync(serviceOrderItemIds)).Where(item => !item.AsFoundExist || !item.AsLeftExist).ToList();
            if (!batchAvailabilities.Any(item => !item.AsFoundExist || !item.AsLeftExist)) return;

            // The ids are made distinct, so each item's configuration view is requested once even
            // if the availability rows repeat it.
            var missingServiceOrderItemIds = batchAvailabilities.Select(item => item.ServiceOrderItemId).Distinct().ToArray();

            // Items without tasks are filtered out here, so their availability rows find no
            // configuration below and are skipped.
            var itemConfigurations = (
                await this._uow.ServiceOrderItemRepository.GetOrderItemConfigurationViewsAsync(missingServiceOrderItemIds)
            ).Where(item => item.AnyTasks).ToList();

            // An item missing both types gets two calls, as-found first, each creating and
            // committing its own batch.
            foreach (var batchView in batchAvailabilities)
            {
                var itemConfiguration = itemConfigurations.FirstOrDefault(item => item.ServiceOrderItemId == batchView.ServiceOrderItemId);
                if (itemConfiguration == null) continue;

                // Creating the AsFound and AsLeft batches that are missing
                if (!batchView.AsFoundExist) await this.CreateMeasurementFormAsync(itemConfiguration, MeasurementBatchType.AsFound, this._measurementContext.Company.UseMetConnectIntegration);
                // The company's integration flag is passed as allowToCreateEmptyMeasurementBatch,
                // so the empty-batch rule of the private overload follows that setting.
                if (!batchView.AsLeftExist) await this.CreateMeasurementFormAsync(itemConfiguration, MeasurementBatchType.AsLeft, this._measurementContext.Company.UseMetConnectIntegration);
            }
        }

        /// <summary>
        /// Passes the existence check straight to the repository.
        /// </summary>
        public async Task<bool> IsMeasurementBatchExistAsync(int serviceOrderItemId, MeasurementBatchType batchType)
            => await this._uow.MeasurementBatchRepository.IsMeasurementBatchExistAsync(serviceOrderItemId, batchType);

        /// <summary>
        /// Callers always get a result: a null standard id, a null match or a match without a
        /// standard all become the not-matched result.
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
        /// Builds one batch of the given type for an item, with a set for each configuration that
        /// has a nonzero point count for that type. It saves the batch and its sets, upserts the
        /// sandbox conditions and pre-selects a specification. The default false for
        /// allowToCreateEmptyMeasurementBatch keeps a batch without sets from being added.
        /// </summary>
        private async Task CreateMeasurementFormAsync(
            OrderItemConfigurationView itemConfigurationView,
            MeasurementBatchType batchType,
            bool allowToCreateEmptyMeasurementBatch = false)
        {
            // The same tasks guard as the callers, so this overload can also be called on its own.
            if (!itemConfigurationView.AnyTasks) return;

            var measurementSetConfigurations = await this.GetMeasurementInitConfigurationsAsync(itemConfigurationView.ServiceOrderItemId,
                                                                                                itemConfigurationView.AssetId,
                                                                                                batchType,
                                                                                                itemConfigurationView.ClientCompanyId,
                                                                                                itemConfigurationView.CategoryId);

            // Without configurations no batch is created and no event is published.
            if (measurementSetConfigurations.Empty()) return;

            // displayOrder counts only the sets actually created, so display orders stay
            // contiguous from 0 even when configurations are skipped.
            var displayOrder = 0;
            // The executor, employee and time are read once, so every point of this batch gets the
            // same values.
            var executorFullName = this._measurementContext.Employee.AliasFullName;
            var employeeId = this._measurementContext.Employee.Id;
            var performedAt = this._measurementContext.ClientLocalTime;
            var channelCount = itemConfigurationView.GetChannelCountOrDefault();

            var measurementSets = new List<MeasurementSet>();

            // The batch is built before the loop because each point and set is created against it.
            var measurementBatch = MeasurementBatch.Create(batchType, itemConfigurationView.ServiceOrderItemId, itemConfigurationView.GetStandardGroupName(batchType));
            // Checked over all configurations, including those skipped below for having no points.
            var anyMeasurementConfigurationEnabled = measurementSetConfigurations.Any(item => item.IsMetConnectionEnabled);

            // Configurations are sorted by their own DisplayOrder and then renumbered: with
            // DisplayOrder 5, 7 and 9 and the second one at zero points, the sets get display
            // orders 0 and 1.
            foreach (var measurementSetConfiguration in measurementSetConfigurations.OrderBy(item => item.DisplayOrder))
            {
                var currentNumPoints = measurementSetConfiguration.GetPoints(batchType);
                // A null count skips this configuration for this batch type; the configuration
                // builder below sets the point counts to null when the measurement is not flagged
                // for as-found or as-left.
                if (!currentNumPoints.HasValue) continue;

                // A zero count also creates no set and does not advance displayOrder.
                if (currentNumPoints != 0)
                {
                    // The points are built first because the per-point fields are derived from
                    // them.
                    var measurementPoints = CreateMeasurementPoints(measurementBatch, employeeId, executorFullName, performedAt, itemConfigurationView.ServiceOrderItemId, 
                                                                    channelCount, currentNumPoints.Value, measurementSetConfiguration);

                    var measurementFields = measurementSetConfiguration.CreateMeasurementFields();
                    var pointDependentMeasurementFields = measurementSetConfiguration.CreateAtEachPointMeasurementFields(measurementPoints);

                    // The fixed fields and the per-point fields are merged with Union, which drops
                    // duplicates under default equality, before the set is created with its
                    // display position.
                    var measurementSet = measurementSetConfiguration.CreateMeasurementSet(measurementBatch, measurementPoints, measurementFields.Union(pointDependentMeasurementFields).ToList(), batchType, displayOrder);

                    measurementSets.Add(measurementSet);
                    displayOrder++;
                }
            }

            // The batch itself is added only when empty batches are allowed and some configuration
            // has IsMetConnectionEnabled. For example, with the flag on, one enabled configuration
            // and every point count at zero, the batch is still added, with no sets.
            if (allowToCreateEmptyMeasurementBatch && anyMeasurementConfigurationEnabled)
                this._uow.MeasurementBatchRepository.Add(measurementBatch);

            if (measurementSets.Any())
            {
                // The sets are added and committed before the conditions are upserted, so the
                // conditions refer to saved sets.
                this._uow.MeasurementSetRepository.AddRange(measurementSets);

                await this._uow.CompleteAsync();

                // Each environment mask is sent to the condition service once.
                var environmentMasks = measurementSets.Select(item => item.EnvironmentMask).Distinct().ToList();
                await this._measurementConditionService.UpsertSandboxConditionAndRelatedAsync(itemConfigurationView.ServiceOrderItemId, environmentMasks);
            }

            // This commit is the one that saves the batch when only the empty-batch branch added
            // something.
            await this._uow.CompleteAsync();

            // The specification is pre-selected only for a batch whose Id is positive after the
            // commits above.
            if (measurementBatch.Id > 0)
            {
                await this.PreSelectSpecificationAsync(measurementBatch.Id);
            }

            // The event is published whether or not any set or batch was added.
            await this._mediator.Publish(new MeasurementFormCreatedEvent(itemConfigurationView.AssetId, itemConfigurationView.ServiceOrderItemId));
        }
        /// <summary>
        /// Matches the specifications of the service level standard against the point count.
        /// </summary>
        private async Task<MatchStandardResult> GetServiceLevelMatchStandardResultAsync(int? serviceLevelStandardId, int measurementPointCounts)
        {
            // The only caller returns early on a null id, so GetValueOrDefault sees a value here.
            var specificationStandardViews = await this._uow.StandardRepository.GetSpecificationStandardViewsAsync(serviceLevelStandardId.GetValueOrDefault());

            // The repository's lookup method is passed as a delegate, so the matcher can load
            // measurement standards as it needs them.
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
            // An as-left batch uses the as-left group; every other batch type uses the as-found
            // group.
            var standardGroupId = batchType == MeasurementBatchType.AsLeft ? asLeftStandardGroupId : asFoundStandardGroupId;
            if (!standardGroupId.HasValue) return MatchStandardResult.CreateNotMatched();

            var asset = await this._uow.AssetRepository.FindAsync(assetId);
            // The client and vendor companies are both passed as candidates, and a missing asset
            // passes 0 as the product id.
            var specificationStandardViews = await this._uow.StandardRepository.GetSpecificationStandardViewsAsync(standardGroupId.Value, new[] { clientCompanyId, vendorCompanyId }, asset?.ProductId ?? 0);

            // The same matcher and delegate as the service-level variant, applied to the group's
            // specifications.
            return await specificationStandardViews.MatchStandardByPointsCountAsync(this._uow.StandardRepository.GetMeasurementStandardViewAsync, measurementPointCounts);
        }
        /// <summary>
        /// One configuration per service measurement that sets up the item's measurements of the
        /// batch type, with its point and reading counts for that type, its conversion rules and
        /// its fields.
        /// </summary>
        private async Task<List<MeasurementSetConfiguration>> GetMeasurementInitConfigurationsAsync(int serviceOrderItemId, int assetId, MeasurementBatchType batchType, int clientCompanyId, int categoryId)
        {
            // The settings come one row per service parameter; the measurement's own values repeat.
            var settingsViews = (await this._uow.ServiceMeasurementRepository.GetServiceMeasurementViewsAsync(serviceOrderItemId, batchType))
                .GroupBy(item => item.ServiceMeasurementId)
                .Select(item => item.First())
                .ToList();
            // An empty list makes both callers return before creating or changing anything.
            if (settingsViews.Empty()) return new List<MeasurementSetConfiguration>();

            // The conversions are read per service measurement for the same item and batch type as
            // the settings.
            var conversions = await this._uow.ServiceMeasurementRepository.GetServiceMeasurementConversionsViewsAsync(serviceOrderItemId, batchType);
            // All nine rule ids of every conversion row are gathered, with nulls and repeats
            // dropped, so the rules are fetched in one query.
            var ruleIds = conversions.SelectMany(item => new[]
                {
                    item.ReadingConversionRuleId, item.NominalConversionRuleId, item.SpecificationConversionRuleId, item.MeanValueConversionRuleId,
                    item.SdValueConversionRuleId, item.CvValueConversionRuleId, item.TolConversionRuleId, item.TarConversionRuleId, item.TurConversionRuleId
                })
                .Where(item => item.HasValue)
                .Select(item => item.Value)
                .Distinct()
                .ToArray();
            // When no conversion refers to a rule, the query is skipped and every rule lookup
            // below finds nothing.
            var rules = ruleIds.Any() ? await this._uow.ConversionRuleRepository.GetEntitiesAsync(ruleIds) : new List<MeasurementCommon.Domain.Models.ServiceCapabilities.ConversionRule>();
            // The fields of all measurements are read in one query and split per measurement in
            // the initializer below.
            var fields = await this._uow.ServiceMeasurementFieldRepository.GetMeasurementFieldConfigurationsAsync(settingsViews.Select(item => item.ServiceMeasurementId).ToArray());

            var configurations = new List<MeasurementSetConfiguration>();
            // The settings keep the order in which each service measurement first appeared, since
            // GroupBy keeps key order; the output follows that order.
            foreach (var settings in settingsViews)
            {
                // Only the first conversion row of a measurement is used; without one, conversion
                // is null and every rule and logic value below stays null.
                var conversion = conversions.FirstOrDefault(item => item.ServiceMeasurementId == settings.ServiceMeasurementId);
                // The guard band logic is kept only when UseGuardBand is set. A point count
                // applies only to the types the measurement is flagged for, so IsAsFound set and
                // IsAsLeft clear give AsFoundPoints = count and AsLeftPoints = null. Both types
                // share the reading count (0 when null), the channel logic and the acclimation
                // time.
                var configuration = new MeasurementSetConfiguration
                {
                    Color = settings.BackgroundColor,
                    MeasurementName = settings.MeasurementName,
                    IsAccredited = settings.IsAccredited,
                    ExcelFormName = settings.ExcelFormName,
                    TechniqueId = settings.TechniqueId,
                    EnvironmentMask = settings.EnvironmentMask,
                    EnvironmentMaskFluctuation = settings.EnvironmentMaskFluctuation,
                    TrackEnvironmentConditionsSeparately = settings.TrackEnvironmentConditionsSeparately,
                    ToolTypeId = settings.ToolTypeId,
                    DefaultParameterId = settings.DefaultParameterId,
                    DisplayOrder = settings.DisplayOrder,
                    UseExpectedValue = settings.UseExpectedValue,
                    UseBaseValue = settings.UseBaseValue,
                    SetExpectedValueFromTool = settings.SetExpectedValueFromTool,
                    AllowManualPassFail = settings.AllowManualPassFail,
                    IsPrimaryToolEnabled = settings.IsPrimaryToolEnabled,
                    IsSecondaryToolEnabled = settings.IsSecondaryToolEnabled,
                    IsReagentEnabled = settings.IsReagentEnabled,
                    IsManualEntryProhibited = settings.IsManualEntryProhibited,
                    DecimalPlacesLogic = settings.DecimalPlacesLogic,
                    DecimalPlacesValue = settings.DecimalPlacesValue,
                    SignificantFigures = settings.SignificantFigures,
                    DisplayAmbiguousPassFail = settings.DisplayAmbiguousPassFail,
                    GuardBandLogic = settings.UseGuardBand ? settings.GuardBandLogic : (GuardBandLogic?)null,
                    DisplayMeasurementError = settings.DisplayMeasurementError,
                    DisplaySelectedSpecification = settings.DisplaySelectedSpecification,
                    RequireAdjustment = settings.RequireAdjustment,
                    DisplayMean = settings.DisplayMean,
                    MeanInSpec = settings.MeanInSpec,
                    CvInSpec = settings.CvInSpec,
                    DisplayMax = settings.DisplayMax,
                    DisplayMin = settings.DisplayMin,
                    DisplaySd = settings.DisplaySd,
                    SdInSpec = settings.SdInSpec,
                    DisplayCv = settings.DisplayCv,
                    DisplayTar = settings.DisplayTar,
                    DisplayTur = settings.DisplayTur,
                    DisplayMu = settings.DisplayMu,
                    DisplayCmc = settings.DisplayCmc,
                    DisplayTol = settings.DisplayTol,
                    DisplayRange = settings.DisplayRange,
                    DisplayDelta = settings.DisplayDelta,
                    RangeInSpec = settings.RangeInSpec,
                    DeltaInSpec = settings.DeltaInSpec,
                    MeasuredValueTitle = settings.MeasuredValueTitle,
                    ChannelTitle = settings.ChannelTitle,
                    SubtitlesToReadings = settings.SubtitlesToReadings,
                    CustomFieldsDescription = settings.CustomFieldsDescription,
                    AllowCustomFieldPassFail = settings.AllowCustomFieldPassFail,
                    MeasurementPointsNames = settings.MeasurementPointsNames,
                    MeasurementFields = fields.Where(item => item.ServiceMeasurementId == settings.ServiceMeasurementId).ToList(),
                    AsFoundPoints = settings.IsAsFound ? settings.MeasurementPointCount : null,
                    AsLeftPoints = settings.IsAsLeft ? settings.MeasurementPointCount : null,
                    AsFoundReadings = settings.ReadingCount.GetValueOrDefault(),
                    AsLeftReadings = settings.ReadingCount.GetValueOrDefault(),
                    AsFoundChannelLogic = settings.MultiChannelLogic,
                    AsLeftChannelLogic = settings.MultiChannelLogic,
                    AsFoundAcclimationTime = settings.AcclimationTime,
                    AsLeftAcclimationTime = settings.AcclimationTime
                };

                // When the conversion or its rule id is null, the comparison is false for every
                // rule, so readingRule is null and all reading values stay null. A rule id that is
                // missing from the loaded rules gives the same result.
                var readingRule = rules.FirstOrDefault(rule => rule.Id == conversion?.ReadingConversionRuleId);
                configuration.ReadingRuleExpression = readingRule?.RuleExpression;
                configuration.ReadingRoundingType = readingRule?.RoundingType;
                configuration.ReadingRoundingMethod = readingRule?.RoundingMethod;
                configuration.ReadingRoundingParameter = readingRule?.RoundingParameter;
                configuration.ReadingRoundingShift = readingRule?.RoundingShift;
                var nominalRule = rules.FirstOrDefault(rule => rule.Id == conversion?.NominalConversionRuleId);
                configuration.NominalRuleExpression = nominalRule?.RuleExpression;
                configuration.NominalRoundingType = nominalRule?.RoundingType;
                configuration.NominalRoundingMethod = nominalRule?.RoundingMethod;
                configuration.NominalRoundingParameter = nominalRule?.RoundingParameter;
                configuration.NominalRoundingShift = nominalRule?.RoundingShift;
                // The conversion logic comes from the conversion row, not from the rule, so it is
                // set even when the rule is not found; reading values have no such logic.
                configuration.NominalConversionLogic = conversion?.NominalConversionLogic;
                var specificationRule = rules.FirstOrDefault(rule => rule.Id == conversion?.SpecificationConversionRuleId);
                configuration.SpecificationRuleExpression = specificationRule?.RuleExpression;
                configuration.SpecificationRoundingType = specificationRule?.RoundingType;
                configuration.SpecificationRoundingMethod = specificationRule?.RoundingMethod;
                configuration.SpecificationRoundingParameter = specificationRule?.RoundingParameter;
                configuration.SpecificationRoundingShift = specificationRule?.RoundingShift;
                configuration.SpecificationConversionLogic = conversion?.SpecificationConversionLogic;
                var meanValueRule = rules.FirstOrDefault(rule => rule.Id == conversion?.MeanValueConversionRuleId);
                configuration.MeanValueRuleExpression = meanValueRule?.RuleExpression;
                configuration.MeanValueRoundingType = meanValueRule?.RoundingType;
                configuration.MeanValueRoundingMethod = meanValueRule?.RoundingMethod;
                configuration.MeanValueRoundingParameter = meanValueRule?.RoundingParameter;
                configuration.MeanValueRoundingShift = meanValueRule?.RoundingShift;
                configuration.MeanValueConversionLogic = conversion?.MeanValueConversionLogic;
                var sdValueRule = rules.FirstOrDefault(rule => rule.Id == conversion?.SdValueConversionRuleId);
                configuration.SdValueRuleExpression = sdValueRule?.RuleExpression;
                configuration.SdValueRoundingType = sdValueRule?.RoundingType;
                configuration.SdValueRoundingMethod = sdValueRule?.RoundingMethod;
                configuration.SdValueRoundingParameter = sdValueRule?.RoundingParameter;
                configuration.SdValueRoundingShift = sdValueRule?.RoundingShift;
                configuration.SdValueConversionLogic = conversion?.SdValueConversionLogic;
                var cvValueRule = rules.FirstOrDefault(rule => rule.Id == conversion?.CvValueConversionRuleId);
                configuration.CvValueRuleExpression = cvValueRule?.RuleExpression;
                configuration.CvValueRoundingType = cvValueRule?.RoundingType;
                configuration.CvValueRoundingMethod = cvValueRule?.RoundingMethod;
                configuration.CvValueRoundingParameter = cvValueRule?.RoundingParameter;
                configuration.CvValueRoundingShift = cvValueRule?.RoundingShift;
                configuration.CvValueConversionLogic = conversion?.CvValueConversionLogic;
                // Tol, TAR and TUR follow the same rule-then-logic pattern as the values above.
                var tolRule = rules.FirstOrDefault(rule => rule.Id == conversion?.TolConversionRuleId);
                configuration.TolRuleExpression = tolRule?.RuleExpression;
                configuration.TolRoundingType = tolRule?.RoundingType;
                configuration.TolRoundingMethod = tolRule?.RoundingMethod;
                configuration.TolRoundingParameter = tolRule?.RoundingParameter;
                configuration.TolRoundingShift = tolRule?.RoundingShift;
                configuration.TolConversionLogic = conversion?.TolConversionLogic;
                var tarRule = rules.FirstOrDefault(rule => rule.Id == conversion?.TarConversionRuleId);
                configuration.TarRuleExpression = tarRule?.RuleExpression;
                configuration.TarRoundingType = tarRule?.RoundingType;
                configuration.TarRoundingMethod = tarRule?.RoundingMethod;
                configuration.TarRoundingParameter = tarRule?.RoundingParameter;
                configuration.TarRoundingShift = tarRule?.RoundingShift;
                configuration.TarConversionLogic = conversion?.TarConversionLogic;
                var turRule = rules.FirstOrDefault(rule => rule.Id == conversion?.TurConversionRuleId);
                configuration.TurRuleExpression = turRule?.RuleExpression;
                configuration.TurRoundingType = turRule?.RoundingType;
                configuration.TurRoundingMethod = turRule?.RoundingMethod;
                configuration.TurRoundingParameter = turRule?.RoundingParameter;
                configuration.TurRoundingShift = turRule?.RoundingShift;
                configuration.TurConversionLogic = conversion?.TurConversionLogic;

                // One configuration is added per distinct service measurement, whether or not it
                // has points for this batch type; the callers skip those without points.
                configurations.Add(configuration);
            }

            return configurations;
        }
    }
}
