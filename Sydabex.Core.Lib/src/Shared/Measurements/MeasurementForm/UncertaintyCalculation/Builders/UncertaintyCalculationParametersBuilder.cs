namespace Sydabex.Core.Shared.Measurements.MeasurementForm.UncertaintyCalculation.Builders
{
    using System.Linq;
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Core.Lib.Measurements.Uncertainty;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Extensions;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Interfaces;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.UncertaintyCalculation.Models;

    /// <summary>
    /// Lists the parameters the components of a budget need: the tested value of the budget's
    /// parameter, the influence quantity of components that vary on one, and the parameters that
    /// component values are based on. Each name and type is listed once.
    /// </summary>
    public class UncertaintyCalculationParametersBuilder : ICalculationParametersBuilder<UncertaintyCalculationParameters, UncertaintyComponentParameterView>
    {
        private readonly UncertaintyCalculationParameters _result = new UncertaintyCalculationParameters();

        public void Add(UncertaintyComponentParameterView item)
        {
            AddParameter(item.ParameterAbbreviation, item.ParameterAbbreviation, CalculatorParameterType.TestMeasurement);

            if (item.UncertaintyVaryOnInfluenceQuantity && item.InfluenceQuantityParameterName.IsText())
            {
                AddParameter(item.InfluenceQuantityParameterName, item.InfluenceUnitsAbbreviation, CalculatorParameterType.InfluenceQuantity);
            }

            foreach (var parameterName in item.UncertaintyValuesParameterName ?? Enumerable.Empty<string>())
            {
                AddParameter(parameterName, null, CalculatorParameterType.Parameter);
            }
        }

        public UncertaintyCalculationParameters Build()
        {
            return _result;
        }

        private void AddParameter(string name, string unit, CalculatorParameterType parameterType)
        {
            if (_result.Parameters.Any(item => item.ParameterName == name && item.ParameterType == parameterType)) return;

            _result.Parameters.Add(new UncertaintyCalculationParameterView
            {
                ParameterName = name,
                Unit = unit,
                ParameterType = parameterType
            });
        }
    }
}
