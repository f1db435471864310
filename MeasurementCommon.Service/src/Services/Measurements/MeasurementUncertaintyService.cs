/*
 * Decides which uncertainty budgets apply to a measurement and computes its uncertainty, with
 * every read going through the measurement unit of work. Each path loads a budget, its components
 * and the unit-of-measure conversions, builds a parameter list from the measurement point's form
 * data and the measurement's statistics, and hands them to an UncertaintyCalculator. A budget
 * counts as applicable only when that calculator reports a value for at least one component.
 * Parameter lists are built by ComposeUncertaintyParametersAsync, which fills the budget's
 * declared parameters from the measurement. The parameter builders then overwrite the tested-value
 * parameter with the computed expected value.
 */
using AutoMapper;
using MeasurementCommon.Service.Context;
using MeasurementCommon.Service.Services.Measurements.Descriptors;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Repositories.Uncertainties.Views;
using MeasurementCommon.Storage.Specifications.Measurements;
using MeasurementCommon.Storage.Specifications.UncertaintyBudgets;
using Sydabex.Core.Lib.Calculation;
using MeasurementCommon.Storage.Persistence.Uow;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Lib.Measurements.MeasurementPoints;
using Sydabex.Core.Lib.Measurements.Uncertainty;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Utils;
using Sydabex.Core.Shared.Measurements.MeasurementForm.UncertaintyCalculation.Builders;
using Sydabex.Core.Shared.Measurements.MeasurementForm.UncertaintyCalculation.Models;
using Sydabex.Core.Shared.Models.Measurements;
using Sydabex.Core.Shared.Models.Tools;
using Sydabex.Core.Shared.Views;
using System;
using System.Collections.Generic;
using Sydabex.Core.Lib.Enums;
using System.Linq;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Measurements
{
    public partial class MeasurementUncertaintyService : IMeasurementUncertaintyService
    {
        /// <summary>
        /// Source of every repository this service reads from; each method here goes through it
        /// rather than holding repositories of its own.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;
        private readonly IMeasurementContext _measurementContext;

        /// <summary>
        /// Both dependencies are stored as given; nothing else is set up, so the service holds no
        /// per-call state between methods.
        /// </summary>
        public MeasurementUncertaintyService(
            IMeasurementUnitOfWork uow, 
            IMeasurementContext measurementContext)
        {
            _uow = uow;
            _measurementContext = measurementContext;
        }

        public async Task<MeasurementUncertaintyBudgetView> GetMeasurementUncertaintyByToolAsync(int measurementId, int toolId)
        {
            // The tool decides which budget is considered; measurementId only feeds the
            // parameters, so the same tool can be applicable for one measurement and not for
            // another.
            var uncertaintyBudgetView = await _uow.UncertaintyRepository.GetMeasurementUncertaintyByToolAsync(toolId);
            if (uncertaintyBudgetView == null)
                return null;
            
            var uncertaintyBudgetViewModel = await _uow.UncertaintyRepository.GetUncertaintyBudgetViewAsync(uncertaintyBudgetView.Id);
            var uncertaintyComponentsViewModel = await _uow.UncertaintyRepository.GetUncertaintyComponentViewsAsync(uncertaintyBudgetView.Id);

            // Loads the form and the statistics again by measurement id, then composes parameters
            // for this budget.
            var parameters = await GetCalculatorParametersAsync(measurementId, uncertaintyBudgetView.Id);
            var parameterUoms = await _uow.ParameterRepository.GetUnitOfMeasureConversionViewsAsync();
            var uncertaintyCalculator = new UncertaintyCalculator(uncertaintyBudgetViewModel, uncertaintyComponentsViewModel, parameters, parameterUoms);
            // The calculator is built only to test whether any component gets a value; no
            // uncertainty is calculated here, and the budget is returned only when that test
            // passes.
            var hasResult = uncertaintyCalculator.IsAvailableAnyUncertaintyComponentsValues();
            return hasResult ? uncertaintyBudgetView : null;
        }

        /// <summary>
        /// Calcula el valor de incertidumbre de la medición.
        /// </summary>
        /// <param name="measurementModel"></param>
        /// <param name="measurementForm"></param>
        /// <param name="uncertaintyBudgetId"></param>
        /// <param name="meanValueOfMeasurement"></param>
        /// <param name="calculatedExpectedValue"></param>
        /// <param name="sd"></param>
        /// <returns></returns>
        public async Task<UncertaintyModel> CalculateUncertaintyAsync(MeasurementModel measurementModel, MeasurementFormInfo measurementForm, int? uncertaintyBudgetId, double? meanValueOfMeasurement, decimal? calculatedExpectedValue, double? sd)
        {
            // The shared routine receives this service's parameter composer and the budget-id
            // calculation overload as callbacks, so it reads data through this service's unit of
            // work.
            return await MeasurementCommonUtil.CalculateUncertaintyAsync(
                measurementModel,
                measurementForm,
                uncertaintyBudgetId,
                meanValueOfMeasurement,
                calculatedExpectedValue,
                sd,
                this.ComposeUncertaintyParametersAsync, 
                CalculateUncertaintyAsync);
        }

        /// <summary>
        /// Runs the full calculation for one budget with parameters the caller has already
        /// composed, such as those from ComposeUncertaintyParametersAsync.
        /// </summary>
        public async Task<UncertaintyCalculationResult> CalculateUncertaintyAsync(int uncertaintyBudgetId, IList<UncertaintyCalculationParameterView> parameters)
        {
            var uncertaintyBudgetViewModel = await _uow.UncertaintyRepository.GetUncertaintyBudgetViewAsync(uncertaintyBudgetId);
            var uncertaintyComponentsViewModel = await _uow.UncertaintyRepository.GetUncertaintyComponentViewsAsync(uncertaintyBudgetId);
            // Conversion views are passed with the parameters so the calculator can bring
            // parameter values to the units its components expect.
            var parameterUoms = await _uow.ParameterRepository.GetUnitOfMeasureConversionViewsAsync();
            var uncertaintyCalculator = new UncertaintyCalculator(uncertaintyBudgetViewModel, uncertaintyComponentsViewModel, parameters, parameterUoms);
            var result = uncertaintyCalculator.Calculate();
            return result;            
        }
       
        public async Task<List<MeasurementUncertaintyBudgetView>> GetApplicableUncertaintiesAsync(GetApplicableUncertaintiesDescriptor descriptor)
        {
            // The site comes from the service order item, so the site filter needs a repository
            // round trip before the other filters can be combined.
            var serviceSiteSpecification = new UncertaintyBudgetBySiteSpecification(await _uow.ServiceOrderItemRepository.GetServiceSiteIdByOrderItemAsync(descriptor.ServiceOrderItemId));

            var specificationFilters = new List<Specification<MeasurementCommon.Domain.Models.Uncertainties.UncertaintyBudget>>
            {
                new UncertaintyBudgetByCompanySpecification(descriptor.CompanyId),
                new UncertaintyBudgetByTechniqueSpecification(descriptor.TechniqueId),
                new UncertaintyBudgetByClientDateSpecification(descriptor.ClientDate),
                new UncertaintyBudgetByToolTypeSpecification(descriptor.UutToolTypeId),
                serviceSiteSpecification
            };


            // Aggregate with And joins all five filters, so a budget must match company,
            // technique, client date, tool type and site at once; the list is never empty, so
            // Aggregate has a seed.
            var specificationToGetAll = specificationFilters.Aggregate((current, next) => current.And(next));
            var uncertaintyBudgetViews = await _uow.UncertaintyRepository.GetApplicableUncertaintiesAsync(specificationToGetAll);

            var returnedVal = new List<MeasurementUncertaintyBudgetView>();
            // Returns an empty list rather than null when no budget passes the filters, so callers
            // can enumerate the result directly.
            if (uncertaintyBudgetViews == null || uncertaintyBudgetViews.Empty())
                return returnedVal;

            // Conversions, budget models, form and measurement do not depend on the budget, so
            // they are loaded once before the loop; components and parameters are loaded per
            // budget.
            var parameterUoms = await _uow.ParameterRepository.GetUnitOfMeasureConversionViewsAsync();
            var uncertaintyBudgetIds = uncertaintyBudgetViews.Select(item => item.Id).ToArray();
            var uncertaintyBudgetViewModels = await _uow.UncertaintyRepository.GetUncertaintyBudgetViewsAsync(uncertaintyBudgetIds);
            var measurementForm = await _uow.MeasurementPointRepository.GetMeasurementFormInfoByMeasurementAsync(descriptor.MeasurementId);
            var measurementModel = await _uow.MeasurementRepository.GetMeasurementModelAsync(descriptor.MeasurementId);
            foreach (var uncertaintyBudgetView in uncertaintyBudgetViews)
            {
                // Matches the batch-loaded models by id; if a budget had no model in the batch,
                // FirstOrDefault yields null and that null reaches the calculator.
                var uncertaintyBudgetModel = uncertaintyBudgetViewModels.FirstOrDefault(item => item.UncertaintyBudgetId == uncertaintyBudgetView.Id);
                var uncertaintyComponentsViewModel = await _uow.UncertaintyRepository.GetUncertaintyComponentViewsAsync(uncertaintyBudgetView.Id);
                var parameters = await GetCalculatorParametersAsync(measurementForm, measurementModel, uncertaintyBudgetView.Id);                
                var uncertaintyCalculator = new UncertaintyCalculator(uncertaintyBudgetModel, uncertaintyComponentsViewModel, parameters, parameterUoms);
                var uncertaintyCalculatorValuesResult = uncertaintyCalculator.IsAvailableAnyUncertaintyComponentsValues();
                // Keeps only budgets for which the calculator finds at least one component value,
                // in the order the repository returned them.
                if (uncertaintyCalculatorValuesResult)
                {
                    returnedVal.Add(uncertaintyBudgetView);
                }
            }
            return returnedVal;
        }

        /// <summary>
        /// Retorna los parámetros para el cálculo de incertidumbre de la medición.
        /// </summary>
        /// <param name="measurementForm"></param>
        /// <param name="measurementModel"></param>
        /// <param name="uncertaintyBudgetId"></param>
        /// <returns></returns>
        private async Task<List<UncertaintyCalculationParameterView>> GetCalculatorParametersAsync(MeasurementFormInfo measurementForm, MeasurementModel measurementModel, int uncertaintyBudgetId)
        {
            // The expected value is computed from nominal, expected value and the UseExpectedValue
            // flag, and is kept apart from the form's own CalculatedExpectedValue, which goes into
            // the view unchanged.
            var calculatedExpectedValue = MeasurementMath.GetExpectedValue(
                measurementForm.Nominal, measurementForm.ExpectedValue, measurementForm.UseExpectedValue);

            var view = new UncertaintyParametersView
            {
                UncertaintyBudgetId = uncertaintyBudgetId,
                MeasurementSetId = measurementForm.MeasurementSetId,
                MeasurementBatchId = measurementForm.MeasurementBatchId,
                MeasurementPointId = measurementForm.MeasurementPointId,
                MeasurementName = measurementForm.MeasurementName,
                MeasurementPointName = measurementForm.MeasurementPointName,
                AssetId = measurementForm.AssetId,
                Readings = measurementForm.Readings,
                ReferenceStandardToolId = measurementForm.ReferenceStandardToolId,
                ReferenceStandardToolRangeId = measurementForm.ToolRangeIds?.FirstOrDefault()
            };

            view.Mean = measurementModel.Mean;
            view.MeasurementPointParameterId = measurementForm.ParameterId;
            view.CalculatedExpectedValue = measurementForm.CalculatedExpectedValue;
            view.SD = measurementModel.SD;
            // With MuParameters null there are no stored parameter values to take over, so every
            // parameter is filled from the measurement's own data.
            view.MuParameters = null;
            view.ParameterId = measurementForm.ParameterId;
            view.DecimalPlaces = measurementForm.DecimalPlaces;
            view.Range = measurementModel.Range;
            view.Delta = measurementModel.Delta;
            view.MaxHysteresis = measurementForm.MaxHysteresis;
            view.MinHysteresis = measurementForm.MinHysteresis;

            var result = await this.ComposeUncertaintyParametersAsync(view);
            // Runs after composing, so the tested-value parameter, which
            // ComposeUncertaintyParametersAsync set from the mean, ends up holding the expected
            // value instead.
            result.SetParameterValueToTestMeasurementParameterType((double?)calculatedExpectedValue);
            return result;
        }       

        /// <summary>
        /// Same steps as the private overload, but it loads the form and the measurement model by
        /// measurement id itself; used when only the id is at hand.
        /// </summary>
        public async Task<List<UncertaintyCalculationParameterView>> GetCalculatorParametersAsync(int measurementId, int uncertaintyBudgetId)
        {
            var measurementForm = await _uow.MeasurementPointRepository.GetMeasurementFormInfoByMeasurementAsync(measurementId);
            var measurementModel = await _uow.MeasurementRepository.GetMeasurementModelAsync(measurementId);
            var calculatedExpectedValue = MeasurementMath.GetExpectedValue(
                measurementForm.Nominal, measurementForm.ExpectedValue, measurementForm.UseExpectedValue);

            var view = new UncertaintyParametersView
            {
                UncertaintyBudgetId = uncertaintyBudgetId,
                MeasurementSetId = measurementForm.MeasurementSetId,
                MeasurementBatchId = measurementForm.MeasurementBatchId,
                MeasurementPointId = measurementForm.MeasurementPointId,
                MeasurementName = measurementForm.MeasurementName,
                MeasurementPointName = measurementForm.MeasurementPointName,
                AssetId = measurementForm.AssetId,
                Readings = measurementForm.Readings,
                ReferenceStandardToolId = measurementForm.ReferenceStandardToolId,
                ReferenceStandardToolRangeId = measurementForm.ToolRangeIds?.FirstOrDefault()
            };

            view.Mean = measurementModel.Mean;
            view.MeasurementPointParameterId = measurementForm.ParameterId;
            view.CalculatedExpectedValue = measurementForm.CalculatedExpectedValue;
            view.SD = measurementModel.SD;
            view.MuParameters = null;
            view.ParameterId = measurementForm.ParameterId;
            view.DecimalPlaces = measurementForm.DecimalPlaces;
            view.Range = measurementModel.Range;
            view.Delta = measurementModel.Delta;
            view.MaxHysteresis = measurementForm.MaxHysteresis;
            view.MinHysteresis = measurementForm.MinHysteresis;

            var result = await this.ComposeUncertaintyParametersAsync(view);
            result.SetParameterValueToTestMeasurementParameterType((double?)calculatedExpectedValue);
            return result;
        }

        /// <summary>
        /// Looks up one budget by id through a specification; it runs no calculator check, so it
        /// does not tell whether the budget applies.
        /// </summary>
        public Task<MeasurementUncertaintyBudgetView> GetMeasurementUncertaintyBudgetViewAsync(int uncertaintyBudgetId)
        {
            var specification = new UncertaintyBudgetSpecification(uncertaintyBudgetId);
            return _uow.UncertaintyRepository.GetMeasurementUncertaintyBudgetViewAsync(specification);
        }

        private async Task<UncertaintyCalculationParameters> GetUncertaintyCalculatorParametersAsync(int uncertaintyBudgetId)
        {
            var items = await _uow.UncertaintyRepository.GetUncertaintyComponentParametersAsync(uncertaintyBudgetId);
            // The budget's component parameters go through the builder to give one parameter set;
            // callers use only its Parameters list.
            var result = CalculationUtil.ComposeCalculationParameter<UncertaintyCalculationParameters, UncertaintyCalculationParametersBuilder, UncertaintyComponentParameterView>(items);
            return result;
        }
        /// <summary>
        /// Takes the budget's parameters and fills each from the measurement: the tested value
        /// from the mean (callers then write the expected value into it), influence quantities
        /// from the point's environment conditions, and the other parameters from the
        /// measurement's own values, the tool ranges and the values stored on the point.
        /// </summary>
        public async Task<List<UncertaintyCalculationParameterView>> ComposeUncertaintyParametersAsync(UncertaintyParametersView view)
        {
            var parameters = (await GetUncertaintyCalculatorParametersAsync(view.UncertaintyBudgetId)).Parameters;

            // Keys are matched ignoring case, so a parameter named @mean or @MEAN picks up the
            // Mean value; the nullable doubles are converted to decimal here.
            var values = new Dictionary<string, decimal?>(StringComparer.OrdinalIgnoreCase)
            {
                ["Mean"] = (decimal?)view.Mean,
                ["SD"] = (decimal?)view.SD,
                ["Range"] = (decimal?)view.Range,
                ["Delta"] = (decimal?)view.Delta,
                ["Readings"] = view.Readings,
                ["CalculatedExpectedValue"] = (decimal?)view.CalculatedExpectedValue,
                ["DecimalPlaces"] = view.DecimalPlaces,
                ["MaxHysteresis"] = view.MaxHysteresis,
                ["MinHysteresis"] = view.MinHysteresis
            };

            // Condition factors are keyed by their factor id as text, so a parameter named @12
            // picks up the value of factor 12 measured at this point.
            foreach (var factor in await _uow.MeasurementConditionRepository.GetConditionFactorViewsByPointAsync(view.MeasurementPointId))
            {
                values[factor.FactorId.ToString()] = factor.FactorValue;
            }

            // Primary ranges write ToolResolution and ToolUncertainty; secondary ranges write
            // Tool2Resolution and Tool2Uncertainty. When several ranges share a prefix, the last
            // one read overwrites the earlier values.
            foreach (var toolRange in await _uow.MeasurementPointToolRangeRepository.GetToolRangeParameterViewsAsync(view.MeasurementPointId))
            {
                var prefix = toolRange.MeasurementToolType == MeasurementToolType.Secondary ? "Tool2" : "Tool";
                values[$"{prefix}Resolution"] = toolRange.ToolResolution;
                values[$"{prefix}Uncertainty"] = toolRange.ToolUncertainty;
            }

            var storedParameters = view.MuParameters.ParseMeasUncertaintyParameters();

            foreach (var parameter in parameters)
            {
                // A stored value must match on both name and type; when it does, it wins over
                // anything the measurement supplies, and its text is copied too.
                var stored = storedParameters.FirstOrDefault(item => item.ParameterName == parameter.ParameterName && item.ParameterType == parameter.ParameterType);
                if (stored != null)
                {
                    parameter.Value = stored.Value;
                    parameter.Text = stored.Text;
                    continue;
                }

                // The tested-value parameter takes the mean regardless of its name; the builders
                // overwrite it afterwards with the expected value.
                if (parameter.ParameterType == CalculatorParameterType.TestMeasurement)
                {
                    parameter.Value = (decimal?)view.Mean;
                    continue;
                }

                // The leading @ is trimmed before lookup, so @Tool2Resolution reads
                // Tool2Resolution; a name found in no source leaves value null, which clears any
                // value the parameter had before.
                values.TryGetValue(parameter.ParameterName?.TrimStart('@') ?? string.Empty, out var value);
                parameter.Value = value;
            }

            // The same parameter objects that came from the budget are returned after being filled
            // in place.
            return parameters;
        }

        /// <summary>
        /// The reference standard's budget, when the calculator finds a value for at least one of
        /// its components for this measurement as it is now.
        /// </summary>
        public async Task<int?> FindUncertaintyBudgetAsync(int? referenceStandardToolId, MeasurementFormInfo measurementForm, MeasurementModel measurementModel)
        {
            // Missing tool id or a tool with no budget ends the search with null before any
            // calculator work is done.
            if (!referenceStandardToolId.HasValue) return null;

            var uncertaintyBudgetId = await _uow.UncertaintyRepository.GetUncertaintyBudgetIdByToolIdAsync(referenceStandardToolId.Value);
            if (!uncertaintyBudgetId.HasValue) return null;

            var uncertaintyBudgetViewModel = await _uow.UncertaintyRepository.GetUncertaintyBudgetViewAsync(uncertaintyBudgetId.Value);
            var uncertaintyComponentsViewModel = await _uow.UncertaintyRepository.GetUncertaintyComponentViewsAsync(uncertaintyBudgetId.Value);
            // Uses the form and measurement model the caller already holds rather than reloading
            // them, so the check reflects any values the caller has not yet saved.
            var parameters = await GetCalculatorParametersAsync(measurementForm, measurementModel, uncertaintyBudgetId.Value);
            var parameterUoms = await _uow.ParameterRepository.GetUnitOfMeasureConversionViewsAsync();
            var uncertaintyCalculator = new UncertaintyCalculator(uncertaintyBudgetViewModel, uncertaintyComponentsViewModel, parameters, parameterUoms);

            return uncertaintyCalculator.IsAvailableAnyUncertaintyComponentsValues() ? uncertaintyBudgetId : null;
        }
    }
}
