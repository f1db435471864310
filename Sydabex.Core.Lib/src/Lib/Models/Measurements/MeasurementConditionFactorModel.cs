using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// One environment factor value recorded in a measurement condition.
    /// </summary>
    public class MeasurementConditionFactorModel
    {
        public EnvironmentFactors FactorId { get; set; }
        public decimal? Value { get; set; }
        public string UnitOfMeasurement { get; set; }
        public decimal? Max { get; set; }
        public decimal? Min { get; set; }
        public decimal? Fluctuation { get; set; }
        public DateTime? LastModifiedOnUtc { get; set; }

        /// <summary>
        /// True while no value has been recorded for the factor.
        /// </summary>
        public bool IsEmptyValue()
        {
            return !Value.HasValue;
        }
    }
}
