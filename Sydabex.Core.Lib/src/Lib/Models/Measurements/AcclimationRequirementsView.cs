using System;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// What a set still needs before it is acclimated: AcclimationTime minutes after the item was received.
    /// </summary>
    public class AcclimationRequirementsView
    {
        public int? AcclimationTime { get; set; }
        public string MeasurementSetName { get; set; }
        public DateTime? RecivedDate { get; set; }
        public DateTime ClientLocalTime { get; set; }

        /// <summary>
        /// Minutes still to wait (rounded up), or null when there is nothing to wait for.
        /// </summary>
        public int? RemainingTime
        {
            get
            {
                if (!RecivedDate.HasValue || !AcclimationTime.HasValue)
                {
                    return null;
                }

                var remaining = RecivedDate.Value.AddMinutes(AcclimationTime.Value) - ClientLocalTime;

                return remaining > TimeSpan.Zero ? (int)Math.Ceiling(remaining.TotalMinutes) : (int?)null;
            }
        }
    }
}
