using System.Collections.Generic;
using Sydabex.Core.Shared.Measurements.MeasurementForm.UncertaintyCalculation.Models;

namespace Sydabex.Core.Lib.Models.Uncertainties
{
    /// <summary>
    /// One group of uncertainty calculator parameters of the same parameter type, with the
    /// translated type name shown above them.
    /// </summary>
    public class UncertaintyCalculatorParameterModel
    {
        public string CalculatorParameterTypeName { get; set; }
        public List<UncertaintyCalculationParameterView> CalculatorParameterView { get; set; }
        public bool IsVisible { get; set; }
    }
}
