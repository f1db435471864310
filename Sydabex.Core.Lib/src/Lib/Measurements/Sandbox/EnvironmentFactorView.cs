namespace Sydabex.Core.Lib.Measurements.Sandbox
{
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// One factor monitored in an environment (room), or at one of its stations, with its
    /// current value, unit and valid range.
    /// </summary>
    public class EnvironmentFactorView
    {
        public EnvironmentFactors FactorId { get; set; }
        public int? StationId { get; set; }
        public decimal? FactorValue { get; set; }
        public string FactorUom { get; set; }
        public string ValidUom { get; set; }
        public decimal? ValidRangeMin { get; set; }
        public decimal? ValidRangeMax { get; set; }
    }
}
