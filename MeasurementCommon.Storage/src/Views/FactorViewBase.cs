/*
 * Environment factor reading with its unit and valid range. GetActualFactor chooses the newer of
 * two readings.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace MeasurementCommon.Storage.Views
{
    public abstract class FactorViewBase
    {
        public EnvironmentFactors FactorId { get; set; }
        public string FactorName { get; set; }
        public decimal? FactorValue { get; set; }
        public string FactorUom { get; set; }
        public string ValidUom { get; set; }
        public decimal? ValidRangeMin { get; set; }
        public decimal? ValidRangeMax { get; set; }
        public DateTime? LastModifiedOnUtc { get; set; }

        /// <summary>
        /// Returns view only when it is strictly newer and has a value. A null view, equal times, a
        /// null time on either side, or a null FactorValue on view all keep this.
        /// </summary>
        public FactorViewBase GetActualFactor(FactorViewBase view)
        {
            if (view is null)
            {
                return this;
            }

            if (view.LastModifiedOnUtc > LastModifiedOnUtc && view.FactorValue != null)
            {
                return view;
            }

            return this;
        }
    }
}
