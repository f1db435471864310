namespace Sydabex.Core.Lib.Measurements.Sandbox
{
    using System;
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// One environment factor (temperature, humidity, ...) of a measurement condition or of the sandbox condition, with its value, unit and valid range.
    /// </summary>
    public class ConditionFactorView
    {
        public EnvironmentFactors FactorId { get; set; }
        public string FactorName { get; set; }
        public decimal? FactorValue { get; set; }
        public bool IsCalculated { get; set; }
        public string FactorUom { get; set; }
        public decimal? ValidRangeMax { get; set; }
        public decimal? ValidRangeMin { get; set; }
        public decimal? Min { get; set; }
        public decimal? Max { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public string ValidUom { get; set; }
        public DateTime? LastModifiedOnUtc { get; set; }
    }
}
