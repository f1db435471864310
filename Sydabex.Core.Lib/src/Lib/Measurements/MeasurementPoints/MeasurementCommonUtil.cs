/*
 * Turns one measurement into a displayable uncertainty by running a budget. It fills a parameter
 * view from the form, the model and the given statistics, and passes the view to the compose
 * delegate. It writes the expected value into the list that delegate returns, then hands that list
 * and the budget id to the calculate delegate. The two delegates are awaited in that order because
 * the second works on the first one's list.
 */
namespace Sydabex.Core.Lib.Measurements.MeasurementPoints
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Sydabex.Core.Lib.Measurements.MeasurementForm;
    using Sydabex.Core.Lib.Measurements.Uncertainty;
    using Sydabex.Core.Lib.Models.Measurements;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.UncertaintyCalculation.Models;
    using Sydabex.Core.Shared.Models.Measurements;

    public static class MeasurementCommonUtil
    {
        /// <summary>
        /// Calculates the uncertainty of a measurement with the given budget: composes the
        /// budget's parameters for the measurement (with the given mean, sd and expected value),
        /// writes the expected value into the test measurement parameter and runs the budget.
        /// Without a budget there is nothing to calculate and null is returned.
        /// </summary>
        public static async Task<UncertaintyModel> CalculateUncertaintyAsync(
            MeasurementModel measurementModel,
            MeasurementFormInfo measurementForm,
            int? uncertaintyBudgetId,
            double? meanValueOfMeasurement,
            decimal? calculatedExpectedValue,
            double? sd,
            Func<UncertaintyParametersView, Task<List<UncertaintyCalculationParameterView>>> composeUncertaintyParametersAsync,
            Func<int, IList<UncertaintyCalculationParameterView>, Task<UncertaintyCalculationResult>> calculateUncertaintyAsync)
        {
            // This check runs before measurementForm, measurementModel or either delegate is
            // touched, so when there is no budget none of them is used.
            if (uncertaintyBudgetId == null) return null;

            // The view takes only the first tool range id, or null when ToolRangeIds is null or
            // empty. The expected value is narrowed from decimal to double, keeping null.
            var view = new UncertaintyParametersView
            {
                UncertaintyBudgetId = uncertaintyBudgetId.Value,
                MeasurementSetId = measurementForm.MeasurementSetId,
                MeasurementBatchId = measurementForm.MeasurementBatchId,
                MeasurementPointId = measurementForm.MeasurementPointId,
                MeasurementName = measurementForm.MeasurementName,
                MeasurementPointName = measurementForm.MeasurementPointName,
                AssetId = measurementForm.AssetId,
                Readings = measurementForm.Readings,
                ReferenceStandardToolId = measurementForm.ReferenceStandardToolId,
                ReferenceStandardToolRangeId = measurementForm.ToolRangeIds?.FirstOrDefault(),
                Mean = meanValueOfMeasurement,
                MeasurementPointParameterId = measurementForm.ParameterId,
                CalculatedExpectedValue = (double?)calculatedExpectedValue,
                SD = sd,
                ParameterId = measurementForm.ParameterId,
                DecimalPlaces = measurementForm.DecimalPlaces,
                Range = measurementModel.Range,
                Delta = measurementModel.Delta,
                MaxHysteresis = measurementForm.MaxHysteresis,
                MinHysteresis = measurementForm.MinHysteresis
            };

            var parameters = await composeUncertaintyParametersAsync(view);
            // The expected value is applied only after composing, so it is set on the list the
            // budget actually receives.
            parameters.SetParameterValueToTestMeasurementParameterType((double?)calculatedExpectedValue);

            var result = await calculateUncertaintyAsync(uncertaintyBudgetId.Value, parameters);
            // The rounded expanded uncertainty is wrapped as text without parsing, so whatever
            // string the calculation returned is what the model carries.
            return new UncertaintyModel(result.RoundedExpandedUncertainty);
        }
    }
}
