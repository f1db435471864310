using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Models
{
    /// <summary>
    /// One environment factor as last entered, kept in the settings (LastEnvironmentConditions) to
    /// prefill new measurements.
    /// </summary>
    public class LastEnvironmentConditionModel
    {
        public EnvironmentFactors FactorId { get; set; }
        public decimal? FactorValue { get; set; }
        public string FactorUom { get; set; }
        public DateTime? LastModifiedOnUtc { get; set; }
    }
}
