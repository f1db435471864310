/*
 * Applies a measurement standard's specifications to the points of a measurement batch and works
 * out their values from formulas. PreSelectSpecificationAsync chooses what to apply. When the
 * company setting is on, it reuses an earlier batch's specification of the same batch type;
 * otherwise it applies a service-level standard and/or a matched standard through
 * ApplyStandardAsync. ApplyStandardAsync resolves the specification views' formulas in memory,
 * then either regenerates the points or copies the specifications onto the stored points, saves,
 * and reloads them. The reloaded points then go through a range pass, an asset range pre-selection
 * and a tolerance pass, in that order, because later steps read the nominal and range minimum the
 * range pass leaves. Formula variables are written as @Name and are filled from @Nominal,
 * @RangeMin and the asset's attributes; a formula that fails to evaluate yields null.
 */
using AutoMapper;
using MediatR;
using MeasurementCommon.Domain.Models;
using MeasurementCommon.Service.Communications.Events.Measurements;
using MeasurementCommon.Service.Context;
using MeasurementCommon.Service.Extensions;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Service.Services.Settings.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Extensions;
using MeasurementCommon.Storage.Repositories.Assets.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using MeasurementCommon.Storage.Repositories.Standards.Interfaces;
using MeasurementCommon.Storage.Repositories.Standards.Views;
using MeasurementCommon.Storage.Repositories.Tools.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Models.Measurements.Init;
using Sydabex.Core.Lib.OperationInterpreters;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Interpreters;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Core.Shared.Measurements.MeasurementForm.SpecificationCalculation.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Calculation;
using Sydabex.Core.Shared.Measurements.ToolRange;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Utils;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MeasurementCommon.Storage.Repositories.Orders.Views;
using Microsoft.Extensions.Logging;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Extensions;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Models;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;

namespace MeasurementCommon.Service.Services.Measurements
{
    public sealed partial class MeasurementInitService : IMeasurementInitService
    {
        /// <summary>
        /// Chooses a specification for a batch, applies it and returns the outcome. The first
        /// choice is an earlier batch's specification, when the setting is enabled and one of the
        /// same batch type exists. Next come the matched standards. If nothing matches, nothing is
        /// applied.
        /// </summary>
        public async Task<SelectSpecificationResult> PreSelectSpecificationAsync(int measurementBatchId)
        {
            // The company comes from the injected measurement context, so the
            // previous-specification setting is checked per company, not per batch.
            int companyId = _measurementContext.Company.Id;

            if (await _settingService.IsApplyPreviousSpecificationEnabledAsync(companyId))
            {
                int[] serviceOrderItemIds = await _uow.MeasurementBatchRepository.GetServiceOrderItemIdsByMeasurementBatchesAsync(new[] { measurementBatchId });
                // Only the first service order item linked to the batch is used; if none is found,
                // FirstOrDefault gives 0 and that id is passed on as is.
                int serviceOrderItemId = serviceOrderItemIds.FirstOrDefault();
                OrderItemAssetView serviceOrderItemView = await _uow.ServiceOrderItemRepository.GetOrderItemAssetViewAsync(serviceOrderItemId);

                // Looks up specifications used before for the same client vendor, asset, service
                // order, service group and service level as this order item.
                List<PreviouslyUsedSpecificationView> previouslyUsedSpecifications = await _uow.MeasurementBatchRepository.GetPreviouslyUsedSpecificationsAsync
                    (
                        serviceOrderItemView.ClientVendorId,
                        serviceOrderItemView.AssetId,
                        serviceOrderItemView.ServiceOrderId,
                        serviceOrderItemView.ServiceGroupId,
                        serviceOrderItemView.ServiceLevelId,
                        10
                    );

                // When nothing was used before, or nothing below matches, control falls through to
                // standard matching.
                if (previouslyUsedSpecifications.Any())
                {
                    MeasurementBatchType currentMeasurementBatchType = await _uow.MeasurementBatchRepository.GetMeasurementBatchTypeAsync(measurementBatchId);

                    // Only a specification from a batch of the same type as this one is reused;
                    // the first match in the list's order wins.
                    PreviouslyUsedSpecificationView previouslyUsedSpecification = previouslyUsedSpecifications
                        .FirstOrDefault(item => item.BatchType == currentMeasurementBatchType);

                    if (previouslyUsedSpecification != null)
                    {
                        // Copies the earlier batch onto this one; this result is what the method
                        // returns, after the standard is recorded and the event is published.
                        SelectSpecificationResult selectSpecificationResult = await ApplyPrevMeasurementBatchAsync(
                            previouslyUsedSpecification.MeasurementBatchId,
                            measurementBatchId);

                        // A null previous standard id becomes 0 through GetValueOrDefault.
                        await UpdateStandardAsync(previouslyUsedSpecification.StandardId.GetValueOrDefault(), measurementBatchId);

                        // This event is published on this path and when nothing matches. It is not
                        // published when a standard goes through ApplyStandardAsync, which
                        // publishes MeasurementBatchStandardAppliedEvent instead.
                        await _mediator.Publish(new SpecificationPreSelectedEvent(serviceOrderItemView.AssetId, serviceOrderItemId));

                        return selectSpecificationResult;
                    }
                }
            }
                
            // Standard matching needs the batch's order item, its configured standard groups and
            // the number of points already in the batch.
            ChangeSpecificationView view = await _uow.MeasurementBatchRepository.GetChangeSpecificationViewAsync(measurementBatchId);

            OrderItemConfigurationView itemConfigurationView = await _uow.ServiceOrderItemRepository.GetOrderItemConfigurationViewAsync(view.ServiceOrderItemId);

            int measurementPointCount = await _uow.MeasurementPointRepository.GetMeasurementPointCountByBatchAsync(measurementBatchId);

            // There are two independent candidates. One is the service level's standard, matched
            // against the point count. The other is a standard matched from the asset, the
            // as-found and as-left groups, the companies, the point count and the batch type.
            MatchStandardResult matchServiceLevelStandardResult = await GetAppropriateServiceLevelStandardAsync(itemConfigurationView.ServiceLevelStandardId, measurementPointCount);
            MatchStandardResult matchStandardResult = await GetAppropriateStandardAsync(itemConfigurationView.AssetId, itemConfigurationView.AsFoundStandardGroupId, itemConfigurationView.AsLeftStandardGroupId,
                itemConfigurationView.ServiceOrderItemId, itemConfigurationView.ClientCompanyId, itemConfigurationView.VendorCompanyId, measurementPointCount, view.BatchType);

            // When both are found and the matched standard is a force standard, that standard is
            // applied alone. Otherwise both are applied, and the second call's result is returned.
            if (matchServiceLevelStandardResult.HasStandard() && matchStandardResult.HasStandard())
            {
                if(matchStandardResult.Standard.ApplyForce)
                {
                    return await ApplyStandardAsync(matchStandardResult.Standard.StandardId, measurementBatchId);
                }

                //Setear el ServiceLevelStandard primero para que haga los mapeos
                await ApplyStandardAsync(matchServiceLevelStandardResult.Standard.StandardId, measurementBatchId);

                // Applied second, so this standard's specifications are the last ones copied onto
                // the points, and its id is the one UpdateStandardAsync leaves on the batch.
                return await ApplyStandardAsync(matchStandardResult.Standard.StandardId, measurementBatchId);
            }

            if (matchServiceLevelStandardResult.HasStandard())
            {
                return await ApplyStandardAsync(matchServiceLevelStandardResult.Standard.StandardId, measurementBatchId);
            }

            if (matchStandardResult.HasStandard())
            {
                return await ApplyStandardAsync(matchStandardResult.Standard.StandardId, measurementBatchId);
            }

            // No standard matched, so nothing is applied and the match result itself is turned
            // into the returned selection result.
            await _mediator.Publish(new SpecificationPreSelectedEvent(itemConfigurationView.AssetId, itemConfigurationView.ServiceOrderItemId));

            return matchStandardResult.ToSelectSpecificationResult();
        }

        /// <summary>
        /// Applies one standard to a batch and returns the resulting point views, flagged with
        /// whether the standard forces point regeneration. The steps run in a fixed order: formula
        /// pre-calculation, copy or regenerate, save, reload, range pass, asset range
        /// pre-selection, tolerance pass, optional fit clean-up, standard update, event.
        /// </summary>
        public async Task<SelectSpecificationResult> ApplyStandardAsync(int standardId, int measurementBatchId)
        {
            OrderItemCompanyView clientVendorView = await _uow.MeasurementBatchRepository.GetOrderItemCompanyViewAsync(measurementBatchId);

            // Specification views are fetched for the standard, narrowed by the order item's
            // vendor, client and asset companies.
            List<ApplySpecificationView> specificationViews = await _uow.SpecificationRepository.GetApplySpecificationViewsAsync(
                standardId,
                clientVendorView.VendorCompanyId,
                clientVendorView.ClientCompanyId,
                clientVendorView.AssetCompanyId);

            // Sets and their points are read before any change; both the copy path and the later
            // passes use these views.
            List<MeasurementSetView> measurementSetViews = await _uow.MeasurementSetRepository.GetMeasurementSetViewsByBatchAsync(measurementBatchId);

            // Resolves the specification views' formulas for this asset before anything is copied,
            // so the values matched onto the points are already computed.
            await PreCalculateSpecificationViewsAsync(specificationViews, clientVendorView.AssetId);

            StandardForceFitView standardForceFitView = await _uow.StandardRepository.GetStandardForceFitViewAsync(standardId);

            // A missing force/fit view counts as neither force nor fit.
            bool isApplyForce = standardForceFitView?.ApplyForce ?? false;

            List<MeasurementPointView> measurementPointViews;

            if (isApplyForce)
            {
                // On the force path the points are rebuilt from the specifications; this method
                // does no save and publishes no SpecificationAppliedEvent on that path.
                measurementPointViews = await RegenerateMeasurementPointsFromProtocolAsync(measurementSetViews, specificationViews, measurementBatchId);
            }
            else
            {
                // On the copy path all points of all sets are flattened, and the specifications
                // are matched onto these views in memory.
                measurementPointViews = measurementSetViews.SelectMany(item => item.MeasurementPoints).ToList();

                MeasurementSpecificationUtils.ApplySpecifications(measurementPointViews, specificationViews);

                // Duplicate ids are dropped before the stored points are loaded. With no points,
                // the load and the per-point loop are skipped, but the save and event below still
                // run.
                int[] measurementPointIds = measurementPointViews.Select(item => item.MeasurementPointId).Distinct().ToArray();

                if (measurementPointIds.Any())
                {
                    List<MeasurementPoint> measurementPoints = await _uow.MeasurementPointRepository.GetMeasurementPointsAsync(measurementPointIds, false, true);

                    foreach (MeasurementPointView measurementPointView in measurementPointViews)
                    {
                        // A view whose id matches no loaded point is not written to storage.
                        MeasurementPoint measurementPointToUpdate = measurementPoints.FirstOrDefault(item => item.Id == measurementPointView.MeasurementPointId);

                        if (measurementPointToUpdate != null)
                        {
                            measurementPointToUpdate.ApplyChanges(measurementPointView);

                            // Tool ranges are pruned by the point's selection flags. If neither
                            // flag is set, every tool range is removed; otherwise only the ranges
                            // of the unselected kind are removed. For example, main selected and
                            // secondary not removes only the Secondary rows.
                            if (!measurementPointToUpdate.ToolRangeSelected && !measurementPointToUpdate.ToolSecondaryRangeSelected)
                            {
                                if (measurementPointToUpdate.MeasurementPointToolRanges.IsAny())
                                {
                                    _uow.MeasurementPointToolRangeRepository.RemoveRange(measurementPointToUpdate.MeasurementPointToolRanges.ToList());
                                }

                            }
                            else
                            {
                                if (!measurementPointToUpdate.ToolRangeSelected)
                                {
                                    foreach (MeasurementPointToolRange measurementPointToolRange in measurementPointToUpdate.MeasurementPointToolRanges.Where(item => item.MeasurementToolType == MeasurementToolType.Main))
                                    {
                                        _uow.MeasurementPointToolRangeRepository.Remove(measurementPointToolRange);
                                    }
                                }

                                if (!measurementPointToUpdate.ToolSecondaryRangeSelected)
                                {
                                    foreach (MeasurementPointToolRange measurementPointToolRange in measurementPointToUpdate.MeasurementPointToolRanges.Where(item => item.MeasurementToolType == MeasurementToolType.Secondary))
                                    {
                                        _uow.MeasurementPointToolRangeRepository.Remove(measurementPointToolRange);
                                    }
                                }
                            }
                        }
                    }
                }

                // One save covers all copied values and removed tool ranges, before the event and
                // before the points are reloaded.
                await _uow.CompleteAsync();

                await _mediator.Publish(new SpecificationAppliedEvent(measurementPointViews));
            }

            // The ids come from the views of either path, so the reload also covers regenerated
            // points.
            int[] reloadedMeasurementPointIds = measurementPointViews.Select(item => item.MeasurementPointId).Distinct().ToArray();

            // The same entity objects go to both the range and the tolerance passes, so the
            // tolerance pass sees the nominal and range minimum the range pass just set.
            List<MeasurementPoint> reloadedMeasurementPoints = await _uow.MeasurementPointRepository.GetMeasurementPointsAsync(reloadedMeasurementPointIds, true, false);

            await CalculateSpecificationRangeAsync(measurementBatchId, reloadedMeasurementPoints, measurementPointViews, measurementSetViews, clientVendorView.AssetId);

            // Runs between the two passes and picks ranges by the nominal that the range pass
            // saved.
            await PreSelectAssetRangesAsync(measurementBatchId);

            await CalculateSpecificationToleranceAsync(measurementBatchId, reloadedMeasurementPoints, measurementPointViews, measurementSetViews, clientVendorView.AssetId);

            // Fit clean-up runs only when the standard asks for fit, at least one view had a
            // specification applied, and no reloaded point carries a tolerance or nominal error.
            // The range pass clears the nominal of points with errors, so this check keeps those
            // points from being deleted as empty.
            if (standardForceFitView?.ApplyFit ?? false)
            {
                bool hasToleranceFormulaError = reloadedMeasurementPoints.Any(item => item.ToleranceFormulaError.IsNotNullOrWhiteSpace() || item.NominalErrors.IsNotNullOrWhiteSpace());

                if (measurementPointViews.Any(item => item.SpecificationApplied) && !hasToleranceFormulaError)
                {
                    // Points are cleared first and sets second, so sets emptied by the point
                    // deletion are removed too; then the tools and conditions of the order item
                    // are cleaned up.
                    await ClearEmptyMeasurementPointsAsync(measurementBatchId);
                    await ClearEmptyMeasurementSetsAsync(measurementBatchId);
                    await CleanUpToolsAndConditionsAsync(new[] { clientVendorView.ServiceOrderItemId });

                    // The returned views are trimmed the same way, by a missing nominal on the
                    // view itself.
                    IEnumerable<MeasurementPointView> measurementPointToRemove = measurementPointViews.Where(item => !item.Nominal.HasValue);

                    measurementPointViews = measurementPointViews.Except(measurementPointToRemove).ToList();
                }
            }

            // Records the applied standard on the batch only after all point work has been saved.
            await UpdateStandardAsync(standardId, measurementBatchId);

            await _mediator.Publish(new MeasurementBatchStandardAppliedEvent(measurementBatchId));

            // The result is built from the views, not the reloaded entities, and carries the force
            // flag.
            return measurementPointViews.ToApplySpecificationResult(isApplyForce);
        }

        /// <summary>
        /// Fills in place each specification view's range, nominal, precision, resolution and
        /// tolerance limits, and those of its tolerance views, from formulas or literals.
        /// Evaluation errors are dropped here: a failed formula just leaves null.
        /// </summary>
        private async Task PreCalculateSpecificationViewsAsync(IReadOnlyCollection<ApplySpecificationView> specificationViews, int assetId)
        {
            if (specificationViews.Empty())
            {
                return;
            }

            foreach (ApplySpecificationView specificationView in specificationViews)
            {
                // Parameters are built once per view before any field changes, so @Nominal and
                // @RangeMin carry the view's values from before this pass. Text attributes become
                // string parameters, with null as empty; the rest become nullable numbers.
                List<OperationInterpreterParameter> parameters = (await ComposeSpecificationParametersAsync(specificationView, assetId))
                    .Select(parameter => parameter.ValueType.IsText()
                        ? OperationInterpreterParameter.Create<string>(parameter.ParameterName, parameter.Text ?? string.Empty)
                        : OperationInterpreterParameter.Create<double?>(parameter.ParameterName, parameter.Value)).ToList();

                // A formula is evaluated and formatted with up to eight decimals and no trailing
                // zeros, so 2.50 becomes "2.5". A literal is parsed; its string is kept as written
                // when it is a number, otherwise replaced by the formatted parse.
                if (specificationView.RangeMinFormula.ContainsVariableOrFormula())
                {
                    decimal? rangeMin = EvaluateExpression<decimal?>(specificationView.RangeMinFormula, parameters).result;
                    specificationView.RangeMin = rangeMin;
                    specificationView.RangeMinString = rangeMin?.ToString("0.########");
                }
                else
                {
                    specificationView.RangeMin = specificationView.RangeMinFormula.ToNullableDecimal();
                    specificationView.RangeMinString = specificationView.RangeMinFormula.IsNumber() ? specificationView.RangeMinFormula : specificationView.RangeMin?.ToString("0.########");
                }

                if (specificationView.RangeMaxFormula.ContainsVariableOrFormula())
                {
                    decimal? rangeMax = EvaluateExpression<decimal?>(specificationView.RangeMaxFormula, parameters).result;
                    specificationView.RangeMax = rangeMax;
                    specificationView.RangeMaxString = rangeMax?.ToString("0.########");
                }
                else
                {
                    specificationView.RangeMax = specificationView.RangeMaxFormula.ToNullableDecimal();
                    specificationView.RangeMaxString = specificationView.RangeMaxFormula.IsNumber() ? specificationView.RangeMaxFormula : specificationView.RangeMax?.ToString("0.########");
                }

                // Set after both range ends are updated, so any use of them by GetNominal and
                // GetNominalString sees this pass's values.
                specificationView.Nominal = specificationView.GetNominal();
                specificationView.NominalString = specificationView.GetNominalString();

                // Precision and resolution differ from the tolerance limits: a literal that does
                // not parse keeps the value already on the view instead of clearing it, while a
                // failed formula still gives null.
                if (specificationView.PrecisionFormula.ContainsVariableOrFormula())
                {
                    decimal? precision = EvaluateExpression<decimal?>(specificationView.PrecisionFormula, parameters).result;
                    specificationView.Precision = precision;
                }
                else
                {
                    specificationView.Precision = specificationView.PrecisionFormula.ToNullableDecimal() ?? specificationView.Precision;
                }

                if (specificationView.ResolutionFormula.ContainsVariableOrFormula())
                {
                    decimal? resolution = EvaluateExpression<decimal?>(specificationView.ResolutionFormula, parameters).result;
                    specificationView.Resolution = resolution;
                }
                else
                {
                    specificationView.Resolution = specificationView.ResolutionFormula.ToNullableDecimal() ?? specificationView.Resolution;
                }

                if (specificationView.ToleranceMinimumFormula.ContainsVariableOrFormula())
                {
                    decimal? toleranceMinimum = EvaluateExpression<decimal?>(specificationView.ToleranceMinimumFormula, parameters).result;
                    specificationView.ToleranceMinimum = toleranceMinimum;
                }
                else
                {
                    // Tolerance limits have no fallback: a literal that does not parse clears
                    // them.
                    specificationView.ToleranceMinimum = specificationView.ToleranceMinimumFormula.ToNullableDecimal();
                }

                if (specificationView.ToleranceMaximumFormula.ContainsVariableOrFormula())
                {
                    decimal? toleranceMaximum = EvaluateExpression<decimal?>(specificationView.ToleranceMaximumFormula, parameters).result;
                    specificationView.ToleranceMaximum = toleranceMaximum;
                }
                else
                {
                    specificationView.ToleranceMaximum = specificationView.ToleranceMaximumFormula.ToNullableDecimal();
                }

                // Each tolerance view gets the same value in its raw and working limits; its
                // precision has no fallback either.
                foreach (ApplySpecificationToleranceView applySpecificationToleranceView in specificationView.ApplySpecificationToleranceViews)
                {
                    if (!applySpecificationToleranceView.PrecisionFormula.ContainsVariableOrFormula())
                    {
                        applySpecificationToleranceView.Precision = applySpecificationToleranceView.PrecisionFormula.ToNullableDecimal();
                    }
                    else
                    {
                        decimal? precision = EvaluateExpression<decimal?>(applySpecificationToleranceView.PrecisionFormula, parameters).result;
                        applySpecificationToleranceView.Precision = precision;
                    }

                    if (!applySpecificationToleranceView.ToleranceMaximumFormula.ContainsVariableOrFormula())
                    {
                        applySpecificationToleranceView.ToleranceMaximumRaw = applySpecificationToleranceView.ToleranceMaximumFormula.ToNullableDecimal();
                        applySpecificationToleranceView.ToleranceMaximum = applySpecificationToleranceView.ToleranceMaximumRaw;
                    }
                    else
                    {
                        decimal? toleranceMaximum = EvaluateExpression<decimal?>(applySpecificationToleranceView.ToleranceMaximumFormula, parameters).result;
                        applySpecificationToleranceView.ToleranceMaximumRaw = toleranceMaximum;
                        applySpecificationToleranceView.ToleranceMaximum = toleranceMaximum;
                    }

                    if (!applySpecificationToleranceView.ToleranceMinimumFormula.ContainsVariableOrFormula())
                    {
                        applySpecificationToleranceView.ToleranceMinimumRaw = applySpecificationToleranceView.ToleranceMinimumFormula.ToNullableDecimal();
                        applySpecificationToleranceView.ToleranceMinimum = applySpecificationToleranceView.ToleranceMinimumRaw;

                    }
                    else
                    {
                        decimal? toleranceMinimum = EvaluateExpression<decimal?>(applySpecificationToleranceView.ToleranceMinimumFormula, parameters).result;
                        applySpecificationToleranceView.ToleranceMinimumRaw = toleranceMinimum;
                        applySpecificationToleranceView.ToleranceMinimum = toleranceMinimum;
                    }
                }

            }
        }
        /// <summary>
        /// An interpreter failure gives its message and default(T); other exceptions propagate.
        /// </summary>
        private static (string errors, T result) EvaluateExpression<T>(string expressionFormula, List<OperationInterpreterParameter> interpreterParameters)
        {
            try
            {
                // A new interpreter is built for each evaluation, with the formula and the full
                // parameter list.
                return (null, new ParameterInterpreter<T>(expressionFormula, interpreterParameters).Evaluate());
            }
            catch (Sydabex.Core.Lib.Exceptions.OperationInterpreterException exception)
            {
                // For the nullable decimals used in this file, default is null, so a failed
                // formula yields no value rather than zero.
                return (exception.Message, default);
            }
        }

        /// <summary>
        /// Removes the batch's points that are left without a nominal, with their related rows.
        /// </summary>
        private async Task ClearEmptyMeasurementPointsAsync(int measurementBatchId)
        {
            // Reads the batch's points from storage, so it sees the nominals the range pass saved.
            int[] emptyMeasurementPointIds = (await _uow.MeasurementPointRepository.GetMeasurementPointsByBatchAsync(measurementBatchId))
                .Where(item => !item.Nominal.HasValue)
                .Select(item => item.Id)
                .ToArray();

            // With no empty points, the delete is not called at all.
            if (emptyMeasurementPointIds.Any())
            {
                await DeleteMeasurementPointsAndRelatedAsync(measurementBatchId, emptyMeasurementPointIds);
            }
        }

        /// <summary>
        /// Removes the batch's sets that have no point left, with their related rows.
        /// </summary>
        private async Task ClearEmptyMeasurementSetsAsync(int measurementBatchId)
        {
            // A set counts as used if any remaining point refers to it; all other set ids of the
            // batch are deleted.
            int[] usedMeasurementSetIds = (await _uow.MeasurementPointRepository.GetMeasurementPointsByBatchAsync(measurementBatchId))
                .Select(item => item.MeasurementSetId)
                .Distinct()
                .ToArray();

            int[] emptyMeasurementSetIds = (await _uow.MeasurementSetRepository.GetMeasurementSetsIdsByBatchAsync(measurementBatchId))
                .Except(usedMeasurementSetIds)
                .ToArray();

            // Called even when the list of empty sets is empty.
            await DeleteMeasurementSetsAndRelatedAsync(measurementBatchId, emptyMeasurementSetIds);
        }
        /// <summary>
        /// The values the specification's formulas name: the asset's attributes of those names
        /// (with the usual fallbacks) and the specification's nominal.
        /// </summary>
        private Task<List<SpecificationCalculationParameterView>> ComposeSpecificationParametersAsync(ApplySpecificationView specificationView, int assetId)
        {
            // Collects six formulas of the view plus three per tolerance view; a null tolerance
            // list counts as empty.
            var formulas = new[]
                {
                    specificationView.RangeMinFormula, specificationView.RangeMaxFormula, specificationView.PrecisionFormula,
                    specificationView.ResolutionFormula, specificationView.ToleranceMinimumFormula, specificationView.ToleranceMaximumFormula
                }
                .Concat((specificationView.ApplySpecificationToleranceViews ?? new List<ApplySpecificationToleranceView>())
                    .SelectMany(item => new[] { item.PrecisionFormula, item.ToleranceMinimumFormula, item.ToleranceMaximumFormula }));

            // @Nominal and @RangeMin take the view's values at the time of the call.
            return ComposeFormulaParametersAsync(formulas, assetId, specificationView.Nominal, specificationView.RangeMin);
        }

        private async Task<List<SpecificationCalculationParameterView>> ComposeFormulaParametersAsync(IEnumerable<string> formulas, int assetId, decimal? nominal, decimal? rangeMin)
        {
            // @Nominal and @RangeMin are always present and come first, even when their values are
            // null.
            var parameters = new List<SpecificationCalculationParameterView>
            {
                new SpecificationCalculationParameterView { ParameterName = "@Nominal", Value = nominal },
                new SpecificationCalculationParameterView { ParameterName = "@RangeMin", Value = rangeMin }
            };

            // Names are taken only from formulas that contain a variable or formula, as @ followed
            // by word characters. The two fixed names and duplicates are removed, ignoring case.
            // For example, "@Nominal + @span" and "@SPAN * 2" give the single name span, the first
            // spelling seen.
            var attributeNames = formulas
                .Where(item => item.ContainsVariableOrFormula())
                .SelectMany(item => Regex.Matches(item, @"@(\w+)").Select(match => match.Groups[1].Value))
                .Where(item => parameters.All(parameter => !string.Equals(parameter.ParameterName, $"@{item}", StringComparison.OrdinalIgnoreCase)))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            // With no other names, the attribute repository is not queried.
            if (attributeNames.Empty()) return parameters;

            // Each attribute row becomes a parameter named after the row's own name. A value that
            // parses as a decimal is numeric, otherwise it is text, and the text is kept either
            // way.
            parameters.AddRange((await _uow.AssetAttributeRepository.GetAssetFallbackAttributeViewsAsync(assetId, attributeNames))
                .Select(item => new SpecificationCalculationParameterView
                {
                    ParameterName = $"@{item.Name}",
                    Text = item.Value,
                    Value = item.Value.ToNullableDecimal(),
                    ValueType = item.Value.ToNullableDecimal().HasValue ? CustomFieldType.NumericDecimal : CustomFieldType.Text
                }));

            return parameters;
        }

        /// <summary>
        /// Same mapping as inside PreCalculateSpecificationViewsAsync: text parameters become
        /// strings with null as empty, the others nullable numbers.
        /// </summary>
        private static List<OperationInterpreterParameter> ToInterpreterParameters(IEnumerable<SpecificationCalculationParameterView> parameters)
        {
            return parameters
                .Select(parameter => parameter.ValueType.IsText()
                    ? OperationInterpreterParameter.Create<string>(parameter.ParameterName, parameter.Text ?? string.Empty)
                    : OperationInterpreterParameter.Create<double?>(parameter.ParameterName, parameter.Value))
                .ToList();
        }

        /// <summary>
        /// Works out each point's range from its formulas (a literal is taken as written) and
        /// from it the nominal; formula errors go to the point's nominal errors and clear the
        /// nominal. Saves once at the end.
        /// </summary>
        private async Task CalculateSpecificationRangeAsync(int measurementBatchId, IReadOnlyCollection<MeasurementPoint> measurementPoints,
            IReadOnlyCollection<MeasurementPointView> measurementPointViews, List<MeasurementSetView> measurementSetViews, int assetId)
        {
            if (measurementPoints.Empty()) return;

            foreach (MeasurementPoint measurementPoint in measurementPoints)
            {
                // Only the two range formulas feed the name lookup; @Nominal and @RangeMin carry
                // the point's values as reloaded, before this pass changes them.
                List<OperationInterpreterParameter> parameters = ToInterpreterParameters(await ComposeFormulaParametersAsync(
                    new[] { measurementPoint.RangeMinFormula, measurementPoint.RangeMaxFormula }, assetId, measurementPoint.Nominal, measurementPoint.RangeMin));

                var errors = new List<string>();
                bool hasFormula = false;

                // Unlike the specification view pass, a literal range string is stored exactly as
                // written, whether or not it parses; RangeMin then holds the parse, which may be
                // null.
                if (measurementPoint.RangeMinFormula.ContainsVariableOrFormula())
                {
                    hasFormula = true;
                    (string error, decimal? rangeMin) = EvaluateExpression<decimal?>(measurementPoint.RangeMinFormula, parameters);
                    measurementPoint.RangeMin = rangeMin;
                    measurementPoint.RangeMinString = rangeMin?.ToString("0.########");
                    if (error.IsNotNullOrWhiteSpace()) errors.Add($"{measurementPoint.RangeMinFormula}: {error}");
                }
                else
                {
                    measurementPoint.RangeMin = measurementPoint.RangeMinFormula.ToNullableDecimal();
                    measurementPoint.RangeMinString = measurementPoint.RangeMinFormula;
                }

                if (measurementPoint.RangeMaxFormula.ContainsVariableOrFormula())
                {
                    hasFormula = true;
                    (string error, decimal? rangeMax) = EvaluateExpression<decimal?>(measurementPoint.RangeMaxFormula, parameters);
                    measurementPoint.RangeMax = rangeMax;
                    measurementPoint.RangeMaxString = rangeMax?.ToString("0.########");
                    if (error.IsNotNullOrWhiteSpace()) errors.Add($"{measurementPoint.RangeMaxFormula}: {error}");
                }
                else
                {
                    measurementPoint.RangeMax = measurementPoint.RangeMaxFormula.ToNullableDecimal();
                    measurementPoint.RangeMaxString = measurementPoint.RangeMaxFormula;
                }

                // Errors from both ends are de-duplicated and joined with new lines; with none, an
                // empty string is passed.
                measurementPoint.UpdateNominalErrors(string.Join(System.Environment.NewLine, errors.Distinct()), true);

                if (measurementPoint.NominalErrors.IsNullOrWhiteSpace())
                {
                    // Without errors, when either end is a formula the nominal becomes Range(), or
                    // the current nominal if that gives null. With only literals, GetNominal()
                    // decides. NominalRaw and Nominal end up equal, and the string follows the
                    // same choice.
                    measurementPoint.NominalRaw = hasFormula ? measurementPoint.Range() ?? measurementPoint.Nominal : measurementPoint.GetNominal();
                    measurementPoint.Nominal = measurementPoint.NominalRaw;
                    measurementPoint.NominalString = hasFormula ? measurementPoint.RangeString().Coalesce(measurementPoint.NominalString) : measurementPoint.GetNominalString();
                }
                else
                {
                    // With errors, the nominal and its string are cleared. The tolerance pass then
                    // gets a null @Nominal, and the fit clean-up in ApplyStandardAsync is skipped
                    // for the batch.
                    measurementPoint.Nominal = null;
                    measurementPoint.NominalString = null;
                }
            }

            // One save covers all points of the batch.
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Works out each point's precision and tolerance limits, and those of its additional
        /// tolerances, from their formulas after the range pass; errors go to the point's
        /// tolerance formula error. Saves once at the end.
        /// </summary>
        private async Task CalculateSpecificationToleranceAsync(int measurementBatchId, IReadOnlyCollection<MeasurementPoint> measurementPoints,
            IReadOnlyCollection<MeasurementPointView> measurementPointViews, List<MeasurementSetView> measurementSetViews, int assetId)
        {
            if (measurementPoints.Empty()) return;

            foreach (MeasurementPoint measurementPoint in measurementPoints)
            {
                // A null tolerance list counts as empty. Its formulas join the point's three in
                // the name lookup, and @Nominal and @RangeMin now carry the values the range pass
                // set.
                var tolerances = measurementPoint.MeasurementPointTolerances ?? new List<MeasurementPointTolerance>();
                List<OperationInterpreterParameter> parameters = ToInterpreterParameters(await ComposeFormulaParametersAsync(
                    new[] { measurementPoint.PrecisionFormula, measurementPoint.ToleranceMinimumFormula, measurementPoint.ToleranceMaximumFormula }
                        .Concat(tolerances.SelectMany(item => new[] { item.PrecisionFormula, item.MinimumFormula, item.MaximumFormula })),
                    assetId, measurementPoint.Nominal, measurementPoint.RangeMin));

                var errors = new List<string>();

                // A literal is parsed, or the fallback is used when it does not parse. A formula
                // is evaluated; on failure it adds "formula: message" to the errors and gives
                // null, never the fallback.
                decimal? Evaluate(string formula, decimal? fallback)
                {
                    if (!formula.ContainsVariableOrFormula()) return formula.ToNullableDecimal() ?? fallback;

                    (string error, decimal? value) = EvaluateExpression<decimal?>(formula, parameters);
                    if (error.IsNotNullOrWhiteSpace()) errors.Add($"{formula}: {error}");
                    return value;
                }

                // The point's own limits use a null fallback, so a literal that does not parse
                // clears them; each raw field is copied from the value just computed.
                measurementPoint.Tolerance.Precision = Evaluate(measurementPoint.PrecisionFormula, null);
                measurementPoint.Tolerance.Maximum = Evaluate(measurementPoint.ToleranceMaximumFormula, null);
                measurementPoint.ToleranceMaximumRaw = measurementPoint.Tolerance.Maximum;
                measurementPoint.Tolerance.Minimum = Evaluate(measurementPoint.ToleranceMinimumFormula, null);
                measurementPoint.ToleranceMinimumRaw = measurementPoint.Tolerance.Minimum;

                foreach (MeasurementPointTolerance tolerance in tolerances)
                {
                    // Additional tolerances fall back to their current values, so a literal that
                    // does not parse leaves them unchanged. Each minimum is evaluated with the old
                    // raw value as fallback before that raw value is overwritten.
                    tolerance.Tolerance.Minimum = Evaluate(tolerance.MinimumFormula, tolerance.MinimumRaw);
                    tolerance.MinimumRaw = tolerance.Tolerance.Minimum;
                    tolerance.Tolerance.Maximum = Evaluate(tolerance.MaximumFormula, tolerance.MaximumRaw);
                    tolerance.MaximumRaw = tolerance.Tolerance.Maximum;
                    tolerance.Tolerance.Precision = Evaluate(tolerance.PrecisionFormula, tolerance.Tolerance.Precision);
                }

                // Errors are not de-duplicated here. With none, the field is set to null, which
                // the fit check in ApplyStandardAsync reads as no error.
                measurementPoint.ToleranceFormulaError = errors.Any() ? string.Join(System.Environment.NewLine, errors) : null;
            }

            await _uow.CompleteAsync();
        }
        /// <summary>
        /// Gives each point of the batch without an asset range the range of the asset, for the
        /// point's parameter, that holds its expected value, else the narrowest one; saves once.
        /// </summary>
        public async Task PreSelectAssetRangesAsync(int measurementBatchId)
        {
            // Reads the asset and its ranges from storage; with no asset ranges it returns before
            // loading points or saving.
            int assetId = await _uow.MeasurementBatchRepository.GetAssetIdByBatchAsync(measurementBatchId);
            List<ToolRangeAccuracyFieldsView> assetRangeViews = await _uow.ToolRangeRepository.GetAssetRangeViewsAsync(assetId);
            if (assetRangeViews.Empty()) return;

            List<MeasurementPoint> measurementPoints = await _uow.MeasurementPointRepository.GetMeasurementPointsByBatchAsync(measurementBatchId);

            // Points that already have an asset range keep it.
            foreach (MeasurementPoint measurementPoint in measurementPoints.Where(item => item.AssetRangeId == null))
            {
                List<ToolRangeAccuracyFieldsView> parameterRangeViews = assetRangeViews.Where(item => item.ParameterId == measurementPoint.ParameterId).ToList();
                // The expected value comes from the nominal and the point's expected value (the
                // nominal when unset), as decided by the set's UseExpectedValue flag.
                decimal? expectedValue = MeasurementMath.GetExpectedValue(measurementPoint.Nominal, measurementPoint.ExpectedValue ?? measurementPoint.Nominal, measurementPoint.MeasurementSet.UseExpectedValue);

                // The first search looks for a range that holds the expected value, the second for
                // the narrowest one. If both give null, the point stays without a range.
                measurementPoint.AssetRangeId = (MeasurementUtil.FindInPointToolRangeAccuracyFieldsView(parameterRangeViews, expectedValue)
                    ?? MeasurementUtil.FindNarrowestToolRangeAccuracyFieldsView(parameterRangeViews, expectedValue))?.ToolRangeId;
            }

            // One save covers all updated points.
            await _uow.CompleteAsync();
        }
    }
}
