/*
 * Declares asynchronous uncertainty-budget operations for measurements: looking up applicable or
 * tool-specific budgets, composing calculator parameters and calculating uncertainty. The two
 * CalculateUncertaintyAsync overloads differ in level. One takes a measurement, its form and
 * nullable statistics and returns an UncertaintyModel. The other takes a budget id and a parameter
 * list and returns an UncertaintyCalculationResult.
 */
using MeasurementCommon.Service.Services.Measurements.Descriptors;
using MeasurementCommon.Storage.Repositories.Uncertainties.Views;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Lib.Measurements.Uncertainty;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Shared.Measurements.MeasurementForm.UncertaintyCalculation.Models;
using Sydabex.Core.Shared.Models.Measurements;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Measurements.Interfaces
{
    public interface IMeasurementUncertaintyService
    {
        Task<MeasurementUncertaintyBudgetView> GetMeasurementUncertaintyByToolAsync(int measurementId, int toolId);
        Task<List<MeasurementUncertaintyBudgetView>> GetApplicableUncertaintiesAsync(GetApplicableUncertaintiesDescriptor descriptor);

        Task<UncertaintyModel> CalculateUncertaintyAsync(
            MeasurementModel measurementModel,
            MeasurementFormInfo measurementForm,
            int? uncertaintyBudgetId,
            double? meanValueOfMeasurement,
            decimal? calculatedExpectedValue,
            double? sd);

        Task<UncertaintyCalculationResult> CalculateUncertaintyAsync(int uncertaintyBudgetId, IList<UncertaintyCalculationParameterView> parameters);

        /// <summary>
        /// Its list, like the one from GetCalculatorParametersAsync, fits the IList parameter of
        /// the budget-id overload of CalculateUncertaintyAsync.
        /// </summary>
        Task<List<UncertaintyCalculationParameterView>> ComposeUncertaintyParametersAsync(UncertaintyParametersView view);

        /// <summary>
        /// Returns a nullable budget id and accepts a nullable reference standard tool id.
        /// </summary>
        Task<int?> FindUncertaintyBudgetAsync(int? referenceStandardToolId, MeasurementFormInfo measurementForm, MeasurementModel measurementModel);

        Task<List<UncertaintyCalculationParameterView>> GetCalculatorParametersAsync(int measurementId, int uncertaintyBudgetId);

        Task<MeasurementUncertaintyBudgetView> GetMeasurementUncertaintyBudgetViewAsync(int uncertaintyBudgetId);
    }
}
