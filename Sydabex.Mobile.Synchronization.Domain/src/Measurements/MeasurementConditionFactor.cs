/*
 * Stores one environmental factor for a MeasurementCondition: its value and units, a valid range,
 * and Min, Max and Fluctuation figures, with a flag for calculated factors.
 */
using System;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Measurements
{
    public class MeasurementConditionFactor : BaseEntity, IDataVersion, ILocallyAdded
    {
        /// <summary>
        /// Despite its name, FactorId is an EnvironmentFactors enum value and not a key to another
        /// row.
        /// </summary>
        public EnvironmentFactors FactorId { get; set; }
        public string FactorName { get; set; }
        /// <summary>
        /// All the numeric figures are nullable decimals, so a factor row can exist with no value
        /// recorded.
        /// </summary>
        public decimal? FactorValue { get; set; }
        public string FactorUom { get; set; }
        public string ValidUom { get; set; }
        public decimal? ValidRangeMin { get; set; }
        public decimal? ValidRangeMax { get; set; }
        public bool IsCalculated { get; set; }
        public decimal? Min { get; set; }
        public decimal? Max { get; set; }
        public decimal? Fluctuation { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public DateTime? LastModifiedOnUtc { get; set; }
        public int MeasurementConditionId { get; set; }
        public virtual MeasurementCondition MeasurementCondition { get; set; }
        public byte[] DataVersion { get; set; }
        public bool IsLocallyAdded { get; set; }
    }
}
