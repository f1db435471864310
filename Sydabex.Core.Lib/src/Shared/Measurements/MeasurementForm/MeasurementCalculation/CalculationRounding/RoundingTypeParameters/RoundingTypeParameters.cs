namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.CalculationRounding.RoundingTypeParameters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models;

    /// <summary>
    /// The named values a conversion rule's RoundingParameter may refer to (e.g. the number of
    /// significant figures or decimal places of the set).
    /// </summary>
    public class RoundingTypeParameters
    {
        public List<MeasurementCalculationParameterView> Parameters { get; set; } = new List<MeasurementCalculationParameterView>();

        /// <summary>
        /// The value of the parameter with the given name (case-insensitive), or null.
        /// </summary>
        public decimal? GetValue(string parameterName)
        {
            return Parameters
                .FirstOrDefault(item => string.Equals(item.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase))
                ?.Value;
        }
    }
}
