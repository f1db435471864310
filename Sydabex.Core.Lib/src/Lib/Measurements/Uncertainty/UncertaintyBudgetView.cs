namespace Sydabex.Core.Lib.Measurements.Uncertainty
{
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// Budget-level settings of an uncertainty budget: coverage, confidence, degrees of freedom and significant digits.
    /// </summary>
    public class UncertaintyBudgetView
    {
        public int UncertaintyBudgetId { get; set; }
        public int DegreesOfFreedom { get; set; }
        public decimal? Confidence { get; set; }
        public decimal? CoverageFactor { get; set; }
        public int SignificantDigits { get; set; }
        public CoverageFactorDistribution CoverageFactorDistribution { get; set; }
        public int ParameterId { get; set; }
    }
}
