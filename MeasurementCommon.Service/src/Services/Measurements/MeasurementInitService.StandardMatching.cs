/*
 * Resolves specification formula parameters, assigns tool ranges of the batch asset to measurement
 * points, builds per-set measurement configurations, and matches standards to measurement points.
 * Standard matching works in rounds over the shared ServiceLevelStandardIds collection. Each round
 * expands every current standard into its second-level children, runs MatchStandardPointsAsync
 * once, and adds its results to one MatchStandardResult. The children then become the next round's
 * ids. Rounds stop when no child ids remain or when a round reports a not-enough-standard message.
 * UpdateAssetRangeAsync edits tracked points and saves them all with a single CompleteAsync call.
 */
using AutoMapper;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models.Calibrations;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Models.Measurements.Init;
using Sydabex.Core.Lib.Models.Spec;
using Sydabex.Core.Lib.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.UnitOfWork.UnitOfWork;
using Microsoft.EntityFrameworkCore;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Domain.Models.Options;
using MeasurementCommon.Domain.Models.Standards;
using MeasurementCommon.Service.Mappers.Extensions;
using MeasurementCommon.Storage.Repositories.Standards.Views;
using Sydabex.Core.Lib.Extensions.ArrayExtension;
using MeasurementCommon.Resources.LocalizedMessages;
using Sydabex.Core.Lib.ToleranceComparison.Models;
using Sydabex.Core.Shared.Measurements.MeasurementForm.SpecificationCalculation.Models;

namespace MeasurementCommon.Service.Services.Measurements
{
    public sealed partial class MeasurementInitService: IMeasurementInitService
    {
        /// <summary>
        /// Batch-specific parameters for this point and set take priority. Only when that lookup
        /// yields nothing does it fall back to the specification-level parameters, selected by set
        /// name, unit state and asset.
        /// </summary>
        private async Task<List<SpecificationCalculationParameterView>> LoadSpecificationCalculationFormulaPartsAsync(MeasurementSetView measurementSetView, int measurementBatchId, MeasurementPointView measurementPointView, MeasurementPoint measurementPoint, int assetId)
        {
            var specificationFormulaParts = await _uow.MeasurementBatchSpecificationValues
                .GetSpecificationCalculationParametersAsync(measurementSetView.SpecificationId, measurementBatchId, measurementPointView.PointId, measurementPointView.StandardId, measurementPointView.ParameterId, measurementPoint.MeasurementSetId, measurementSetView.SpecificationFormulaId);

            // A null result and an empty list both count as nothing found, so both fall through to
            // the specification-level lookup.
            if (specificationFormulaParts != null && specificationFormulaParts.Count != 0)
                return specificationFormulaParts;

            return await _uow.SpecificationCalculationParameterRepository
                .GetSpecificationCalculationParametersAsync(measurementSetView.SpecificationId, measurementSetView.SetName, measurementSetView.UnitStateId, assetId, measurementSetView.SpecificationFormulaId);
        }

        /// <summary>
        /// Overload for apply-specification views: there is no batch-level lookup, so the
        /// specification-level query result is returned exactly as it comes back.
        /// </summary>
        private async Task<List<SpecificationCalculationParameterView>> LoadSpecificationCalculationFormulaPartsAsync(ApplySpecificationView specificationView, int assetId)
        {
            var specificationFormulaParts = await _uow.SpecificationCalculationParameterRepository
                .GetSpecificationCalculationParametersAsync(specificationView.SpecificationId, specificationView.SetName, specificationView.UnitStateId, assetId, specificationView.SpecificationFormulaId);

            return specificationFormulaParts;
        }

        /// <summary>
        /// Fills in AssetRangeId for each point of the batch that has none. Candidates are the
        /// asset's tool ranges with the same ParameterId as the point, tested against the point's
        /// expected value.
        /// </summary>
        public async Task UpdateAssetRangeAsync(int measurementBatchId)
        {
            var assetId = await _uow.MeasurementBatchRepository.GetAssetIdByBatchAsync(measurementBatchId);

            var assetRangeAreaViews = await _uow.ToolRangeRepository.GetAssetRangeViewsAsync(assetId);

            var items = await _uow.MeasurementPointRepository.GetMeasurementPointsByBatchAsync(measurementBatchId);

            var assetRangeAreaViewsList = assetRangeAreaViews;

            // When the asset has no ranges, the method returns before CompleteAsync, so nothing is
            // saved.
            if(assetRangeAreaViewsList.Empty())
                return;

            foreach (var measurementPoint in items.OrderBy(item => item.ParameterId).ThenBy(item => item.Nominal))
            {
                // Points that already have a range keep it, so a repeated call only fills points
                // still missing one.
                if(measurementPoint.AssetRangeId != null) continue;

                var filteredAssetRangeAreaViews = assetRangeAreaViewsList.Where(item => item.ParameterId == measurementPoint.ParameterId)
                    .ToList();

                // A missing ExpectedValue falls back to Nominal. For example, Nominal 10 with
                // ExpectedValue null passes 10 for both values, and the set's UseExpectedValue
                // flag decides which one GetExpectedValue uses.
                var expectedValue = Sydabex.Core.Lib.Calculation.MeasurementMath.GetExpectedValue(measurementPoint.Nominal,
                    measurementPoint.ExpectedValue ?? measurementPoint.Nominal, measurementPoint.MeasurementSet.UseExpectedValue);

                // The second lookup runs only when the first returns null. When both return null,
                // AssetRangeId is set to null, which is the value these points already had.
                var assetRangeArea = MeasurementUtil.FindInPointToolRangeAccuracyFieldsView(filteredAssetRangeAreaViews, expectedValue) ??
                                     MeasurementUtil.FindNarrowestToolRangeAccuracyFieldsView(filteredAssetRangeAreaViews, expectedValue);

                measurementPoint.AssetRangeId = assetRangeArea?.ToolRangeId;

            }
            // One save covers every point changed in the loop. It also runs when no point changed.
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Seeds ServiceLevelStandardIds from the service order item's as-found and as-left
        /// standard groups, then runs the matching rounds. The group lookup is skipped when any
        /// apply-specification view already carries a StandardId.
        /// </summary>
        public async Task<MatchStandardResult> InitMatchStandardPointsAsync(int serviceOrderItemId, MeasurementBatchType batchType, int? asFoundStandardGroupId, int? asLeftStandardGroupId, int clientCompanyId, int vendorCompanyId, int assetId, int measurementPointCounts)
        {
            var matchStandardResult = new MatchStandardResult();

            // If any view has a non-zero StandardId, the views still at 0 are filled in inside the
            // loop instead of looking up standard groups.
            var inApplySpecificationStandard = ApplySpecificationViews.Any(item => item.StandardId != 0);
            
            if (!inApplySpecificationStandard)
            {
                // Both groups are chosen from the same list. Each must match its own group id and
                // its group type.
                var result = await _uow.MeasurementStandardGroupRepository.GetMeasurementStandardGroupFieldsAsync(serviceOrderItemId);
                var asFoundStandardGroupFields = GetMeasurementStandardGroup(result, asFoundStandardGroupId, MeasurementStandardGroupType.AsFoundStandardGroup);
                // AddIfNotExist keeps the id from being added twice when the as-found and as-left
                // groups point to the same service-level standard.
                if (asFoundStandardGroupFields != null)
                    ServiceLevelStandardIds.AddIfNotExist(asFoundStandardGroupFields.ServiceLevelStandardId);

                var asLeftStandardGroupFields = GetMeasurementStandardGroup(result, asLeftStandardGroupId, MeasurementStandardGroupType.AsLeftStandardGroup);
                if (asLeftStandardGroupFields != null)
                    ServiceLevelStandardIds.AddIfNotExist(asLeftStandardGroupFields.ServiceLevelStandardId);
            }
           
           
            // ServiceLevelStandardIds is replaced by the child ids after each round. On a break it
            // keeps the ids of the round that stopped.
            while (ServiceLevelStandardIds.Count > 0)
            {
                List<int> secondLevelStandardParentIds = [];
                foreach (var serviceLevelStandardId in ServiceLevelStandardIds)
                {
                    // Only views whose StandardId is still 0 are changed, so the first id
                    // processed claims them all. With ids [5, 7], every zero view becomes 5, and 7
                    // finds none left.
                    if(inApplySpecificationStandard)
                        ApplySpecificationViews.Where(item => item.StandardId == 0).ForEach(item => item.StandardId = serviceLevelStandardId);

                    var secondLevelStandardIds = await UpdateSecondLevelStandardDetailAsync(serviceOrderItemId, serviceLevelStandardId, clientCompanyId);
                    // The child ids of all standards in this round are gathered into one list,
                    // which becomes the next round's id set.
                    secondLevelStandardParentIds.UnionWith(secondLevelStandardIds);
                }

                // Matching runs once per round, after every standard of the round has been
                // expanded.
                var matchStandardPointsAsync = await MatchStandardPointsAsync(clientCompanyId, assetId, batchType, measurementPointCounts);

                // Specification standard views from every round are appended as they are. Messages
                // are added only if they are not already present.
                matchStandardResult.SpecificationStandardViews.AddRange(matchStandardPointsAsync.SpecificationStandardViews);
                matchStandardResult.NotEnoughStandardMessages.AddRangeIfNotExist(matchStandardPointsAsync.NotEnoughStandardMessages);

                // The first round that reports a shortage ends the loop. The results gathered so
                // far, including that round's, are returned.
                if (matchStandardPointsAsync.NotEnoughStandardMessages.Count > 0)
                    break;

                ServiceLevelStandardIds = secondLevelStandardParentIds;
            }
            
            return matchStandardResult;
           

            // A null list yields null, so neither group id is added.
            MeasurementStandardGroupFields? GetMeasurementStandardGroup(List<MeasurementStandardGroupFields>? fieldsList, int? measurementStandardGroupId, MeasurementStandardGroupType standardGroupType) =>
                fieldsList?.FirstOrDefault(item => item.MeasurementStandardGroupId == measurementStandardGroupId && item.MeasurementStandardGroupType == standardGroupType);
        }

        /// <summary>
        /// Builds one configuration per field-configuration row found for the UUT asset, client
        /// company and leaf category. It combines those rows with the order item's measurement
        /// settings and unit conversions, which are loaded before mapping.
        /// </summary>
        public async Task<List<MeasurementSetConfiguration>> GetMeasurementSetConfigurationAsync(int serviceOrderItemId, MeasurementBatchType batchType, int uutAssetId, int clientCompanyId, int leafCategoryId)
        {
            var serviceMeasurementSettingsView = await _uow.MeasurementPointRepository.GetServiceMeasurementSettingsAsync(serviceOrderItemId);
            var measurementFieldConfigurations = await _uow.MeasurementPointRepository.GetMeasurementFieldConfigurationsAsync(batchType, new List<int> {uutAssetId}, clientCompanyId, leafCategoryId);
            var serviceMeasurementConversionsView = await _uow.MeasurementPointRepository.GetServiceMeasurementConversionsAsync(serviceOrderItemId);

            var measurementSetConfigurations = measurementFieldConfigurations.Select(item =>
            {
                // When no matching settings are found, Precision, PrecisionSelections and
                // UnitStateId stay null in the configuration.
                var serviceMeasurementSettings = GetServiceMeasurementSettings(item, serviceMeasurementSettingsView, clientCompanyId, leafCategoryId);

                // IsAverage defaults to false when the row has no value. UnitConversionIds keeps
                // only the conversions whose MeasurementSetId equals this row's set.
                return new MeasurementSetConfiguration
                {
                    SetName = item.SetName,
                    UseExpectedValue = item.UseExpectedValue,
                    IsAverage = item.IsAverage ?? false,
                    AverageSelections = item.AverageSelections,
                    UnitConversionIds = serviceMeasurementConversionsView.FindAll(convertion => item.MeasurementSetId == convertion.MeasurementSetId).Select(m => m.UnitConversionId).ToList(),
                    MeasurementSetId = item.MeasurementSetId,
                    Precision = serviceMeasurementSettings?.Precision,
                    PrecisionSelections = serviceMeasurementSettings?.PrecisionSelections,
                    UnitStateId = serviceMeasurementSettings?.UnitStateId,
                    CalculationRuleSelection = item.CalculationRuleSelection,
                    DefaultSetting = item.DefaultSetting,
                    DefaultSpecification = item.DefaultSpecification,
                    PrimarSecondaryIndicatorEnabled = item.PrimarSecondaryIndicatorEnabled,
                    ResultTypeAutomate = item.ResultTypeAutomate,
                    ShowBackwardIntervalCalculationField = item.ShowBackwardIntervalCalculationField,
                    ShowDataCalculationField = item.ShowDataCalculationField,
                    ShowDecisionRuleField = item.ShowDecisionRuleField,
                    ShowDemandRatioField = item.ShowDemandRatioField,
                    ShowFollowIntervalCalculationField = item.ShowFollowIntervalCalculationField,
                    ShowMaximumPermissibleErrorMpeField = item.ShowMaximumPermissibleErrorMpeField,
                    ShowMeasurementUncertaintyField = item.ShowMeasurementUncertaintyField,
                    ShowPeakMaximumPermissibleErrorIteField = item.ShowPeakMaximumPermissibleErrorIteField,
                    ShowPpsCalculationField = item.ShowPpsCalculationField,
                    ShowTestUncertaintyField = item.ShowTestUncertaintyField,
                    ShowTolUncertaintyCalculationField = item.ShowTolUncertaintyCalculationField,
                    ShowUType = item.ShowUType,
                    ShowUncertaintyEfectiveField = item.ShowUncertaintyEfectiveField,
                    ShowUncertaintyField = item.ShowUncertaintyField,
                    ShowUncertaintyRatio = item.ShowUncertaintyRatio,
                    ShowUncertaintyTotalField = item.ShowUncertaintyTotalField,
                    SpecificationAvailable = item.SpecificationAvailable,
                    SystemAdjustmentRequired = item.SystemAdjustmentRequired,
                    ToleranceSelection = item.ToleranceSelection,
                };
            }).ToList();

            return measurementSetConfigurations;
        }

        /// <summary>
        /// Starts the same round-based matching from one given service-level standard. There is no
        /// standard-group lookup and no apply-specification StandardId filling, and ids left in
        /// ServiceLevelStandardIds are kept and processed along with the given one.
        /// </summary>
        public async Task<MatchStandardResult> InitMatchStandardPointsAsync(int? serviceLevelStandardId, int clientCompanyId, int assetId, MeasurementBatchType batchType, int measurementPointCounts)
        {
            var matchStandardResult = new MatchStandardResult();

            ServiceLevelStandardIds.AddIfNotExist(serviceLevelStandardId);

            while (ServiceLevelStandardIds.Count > 0)
            {
                List<int> secondLevelStandardParentIds = [];
                foreach (var measurementStandardGroupFields in ServiceLevelStandardIds)
                {
                    // The loop variable holds a standard id despite its name. This overload of
                    // UpdateSecondLevelStandardDetailAsync is called without a service order item
                    // id.
                    var secondLevelStandardIds = await UpdateSecondLevelStandardDetailAsync(measurementStandardGroupFields, clientCompanyId);
                    secondLevelStandardParentIds.UnionWith(secondLevelStandardIds);
                }

                var matchStandardPointsAsync = await MatchStandardPointsAsync(clientCompanyId, assetId, batchType, measurementPointCounts);

                matchStandardResult.SpecificationStandardViews.AddRange(matchStandardPointsAsync.SpecificationStandardViews);
                matchStandardResult.NotEnoughStandardMessages.AddRangeIfNotExist(matchStandardPointsAsync.NotEnoughStandardMessages);

                // Same stop rule as the other overload: a round with any shortage message ends
                // matching, and the results already collected are kept.
                if (matchStandardPointsAsync.NotEnoughStandardMessages.Count > 0)
                    break;

                ServiceLevelStandardIds = secondLevelStandardParentIds;
            }

            return matchStandardResult;
        }
    }
}
