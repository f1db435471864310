namespace Sydabex.Core.Shared.Measurements.MeasurementForm.UncertaintyCalculation.Models
{
    using System.Collections.Generic;

    /// <summary>
    /// The parameters the components of one budget need a value for, one per name, still without
    /// values.
    /// </summary>
    public class UncertaintyCalculationParameters
    {
        public List<UncertaintyCalculationParameterView> Parameters { get; set; } = new List<UncertaintyCalculationParameterView>();
    }
}
