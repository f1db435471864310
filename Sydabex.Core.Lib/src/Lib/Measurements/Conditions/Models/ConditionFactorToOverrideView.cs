namespace Sydabex.Core.Lib.Measurements.Conditions.Models
{
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// Value, unit and valid range that override one factor of a measurement condition.
    /// </summary>
    public class ConditionFactorToOverrideView
    {
        public EnvironmentFactors FactorId { get; set; }
        public decimal? FactorValue { get; set; }
        public string FactorUom { get; set; }
        public decimal? ValidRangeMin { get; set; }
        public decimal? ValidRangeMax { get; set; }
    }
}
