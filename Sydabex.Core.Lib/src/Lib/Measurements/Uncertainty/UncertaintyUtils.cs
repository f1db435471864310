namespace Sydabex.Core.Lib.Measurements.Uncertainty
{
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.UncertaintyCalculation.Models;

    public static class UncertaintyUtils
    {
        /// <summary>
        /// The parameters as stored on the measurement point (MuParameters): a JSON array.
        /// </summary>
        public static string ComposeMuParametersString(List<UncertaintyCalculationParameterView> parameters)
        {
            return JsonConvert.SerializeObject(parameters);
        }

        /// <summary>
        /// Reads the parameters stored by ComposeMuParametersString; nothing stored gives an empty
        /// list.
        /// </summary>
        public static List<UncertaintyCalculationParameterView> ParseMeasUncertaintyParameters(this string muParameters)
        {
            if (string.IsNullOrWhiteSpace(muParameters)) return new List<UncertaintyCalculationParameterView>();

            return JsonConvert.DeserializeObject<List<UncertaintyCalculationParameterView>>(muParameters);
        }

        /// <summary>
        /// Writes the tested value (nominal or expected value) into every parameter of the
        /// TestMeasurement type.
        /// </summary>
        public static void SetParameterValueToTestMeasurementParameterType(this List<UncertaintyCalculationParameterView> parameters, double? value)
        {
            foreach (var parameter in parameters)
            {
                if (parameter.ParameterType == CalculatorParameterType.TestMeasurement)
                {
                    parameter.Value = (decimal?)value;
                }
            }
        }
    }
}
