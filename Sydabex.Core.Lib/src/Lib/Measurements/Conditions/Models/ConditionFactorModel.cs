namespace Sydabex.Core.Lib.Measurements.Conditions.Models
{
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// Value and unit of one environment factor, as an input of the calculated factors.
    /// </summary>
    public class ConditionFactorModel
    {
        public EnvironmentFactors FactorId { get; set; }
        public decimal? FactorValue { get; set; }
        public string FactorUom { get; set; }
    }
}
