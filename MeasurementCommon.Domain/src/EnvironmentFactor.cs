/*
 * Records one environmental factor for an environment, and optionally for a station. It holds the
 * factor's value and unit next to an accepted unit and a min/max range, with a flag for calculated
 * values and an update timestamp.
 */
namespace MeasurementCommon.Domain.Models
{
    using Sydabex.Core.Entities;
    using Sydabex.Core.Lib.Enums;
    using System;

    public class EnvironmentFactor : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc
    {
        public int EnvironmentId { get; set; }
        public int? StationId { get; set; }
        /// <summary>
        /// FactorId is an enum value, not a foreign key, and FactorName carries a text name beside
        /// it.
        /// </summary>
        public EnvironmentFactors FactorId { get; set; }
        public string FactorName { get; set; }
        public decimal? FactorValue { get; set; }
        public string FactorUom { get; set; }
        public string ValidUom { get; set; }
        /// <summary>
        /// Both range bounds are nullable, so either side may be absent.
        /// </summary>
        public decimal? ValidRangeMin { get; set; }
        public decimal? ValidRangeMax { get; set; }
        public bool IsCalculated { get; set; }

        public DateTime UpdatedOnUtc { get; set; }
    }
}
