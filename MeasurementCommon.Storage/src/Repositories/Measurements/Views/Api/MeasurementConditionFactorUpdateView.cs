/*
 * Holds one condition factor of a measurement point update, identified both by its own integer id
 * and by an EnvironmentFactors value.
 */
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views.Api
{
    public sealed class MeasurementConditionFactorUpdateView
    {
        public int MeasurementConditionFactorId { get; set; }
        public EnvironmentFactors FactorId { get; set; }
        public string FactorName { get; set; }
        /// <summary>
        /// Nullable, so a factor can be sent without a value.
        /// </summary>
        public decimal? FactorValue { get; set; }
        public string FactorUom { get; set; }
    }
}
