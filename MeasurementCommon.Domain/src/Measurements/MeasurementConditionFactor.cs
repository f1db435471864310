/*
 * Holds one environmental factor of a measurement condition: its identity, current value and unit,
 * allowed range, and observed minimum, maximum and fluctuation. Create seeds the range, units and
 * calculated flag from defaults tied to the factor identifier and links the entry to its parent by
 * reference only. The Update and Reset methods overwrite selected groups of fields in place, so
 * callers can clear readings or keys while keeping the configured range.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Utils;
using System;

namespace MeasurementCommon.Domain.Models.Measurements
{
    /// <summary>
    /// Represents an Environment condition that applies to a MeasurementCondition. 
    /// Examples: Temperature, Humidity, etc.
    /// </summary>
    public class MeasurementConditionFactor : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata, IRowVersion
    {

        #region Statics
        public static MeasurementConditionFactor Create(EnvironmentFactors factorId, MeasurementCondition mCondition)
        {
            // FactorName and the readings are left unset, and MeasurementConditionId stays 0, so
            // the parent is known only through the MeasurementCondition reference given here; the
            // default minimum and maximum are cast to decimal.
            return new MeasurementConditionFactor()
            {
                FactorId = factorId,
                MeasurementCondition = mCondition,
                IsCalculated = factorId.IsCalculated(),
                ValidRangeMin = (decimal)factorId.DefaultMin(),
                ValidRangeMax = (decimal)factorId.DefaultMax(),
                FactorUom = factorId.DefaultUom(),
                ValidUom = factorId.DefaultUoms(),
                LastModifiedOnUtc = null
            };
        }
        #endregion

        #region Properties
        public EnvironmentFactors FactorId { get; set; }

        public string FactorName { get; set; }

        public decimal? FactorValue { get; set; }

        /// <summary>
        /// Values current unit of measure.
        /// </summary>
        public string FactorUom { get; set; }

        public string ValidUom { get; set; }

        public decimal? ValidRangeMin { get; set; }

        public decimal? ValidRangeMax { get; set; }

        public decimal? Min { get; set; }

        public decimal? Max { get; set; }

        public decimal? Fluctuation { get; set; }

        public bool IsCalculated { get; set; }

        #endregion

        #region Etc
        public DateTime CreatedOnUtc { get; set; }

        public DateTime UpdatedOnUtc { get; set; }

        public DateTime? LastModifiedOnUtc { get; set; }
        #endregion

        public void ResetValue()
        {
            // Only the readings are cleared; FactorId, name, unit and valid range are kept so the
            // factor can be filled in again.
            this.FactorValue = null;
            this.Min = null;
            this.Max = null;
            this.Fluctuation = null;
        }

        public void ResetId()
        {
            // Setting Id to 0 makes the entry look unsaved while all its values stay in place.
            this.Id = 0;
        }

        public void ResetMeasurementConditionId()
        {
            this.MeasurementConditionId = 0;
        }

        public void Update(EnvironmentFactors factorId, string factorName, decimal? factorValue, string factorUom)
        {
            // Leaves ValidRangeMin and ValidRangeMax untouched; the six-argument overload also
            // replaces them.
            this.FactorId = factorId;
            this.FactorName = factorName;
            this.FactorValue = factorValue;
            this.FactorUom = factorUom;
        }

        public void Update(EnvironmentFactors factorId, string factorName, decimal? factorValue, string factorUom, decimal? factorValidRangeMin, decimal? factorValidRangeMax)
        {
            this.FactorId = factorId;
            this.FactorName = factorName;
            this.FactorValue = factorValue;
            this.FactorUom = factorUom;
            // Null arguments clear the range rather than keeping the old bounds.
            this.ValidRangeMin = factorValidRangeMin;
            this.ValidRangeMax = factorValidRangeMax;
        }

        public string GetMetadata()
        {
            // For FactorName "Temperature" and MeasurementConditionId 7 this gives
            // "Temperature|7"; a null name gives "|7".
            return $"{FactorName}|{MeasurementConditionId}";
        }

        public void UpdateFactor(decimal? factorValue, string factorUom)
        {
            // Unlike Update, FactorId and FactorName are left as they are.
            this.FactorValue = factorValue;
            this.FactorUom = factorUom;
        }

        public void UpdateLastModifiedOnUtc(DateTime? lastModifiedOnUtc)
        {
            this.LastModifiedOnUtc = lastModifiedOnUtc;
        }

        public int MeasurementConditionId { get; set; }

        public virtual MeasurementCondition MeasurementCondition { get; set; }
        public byte[] DataVersion { get; set; }
    }
}
