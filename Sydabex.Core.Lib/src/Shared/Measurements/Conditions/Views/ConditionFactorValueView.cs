namespace Sydabex.Core.Shared.Measurements.Conditions.Views
{
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// The value of one environment factor of a measurement condition.
    /// </summary>
    public class ConditionFactorValueView
    {
        public EnvironmentFactors FactorId { get; set; }
        public decimal? FactorValue { get; set; }
    }
}
