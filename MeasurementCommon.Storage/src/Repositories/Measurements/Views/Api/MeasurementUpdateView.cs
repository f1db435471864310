/*
 * Carries one measurement's new readings string and channel, with the name and time of the update.
 */
using System;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views.Api
{
    public sealed class MeasurementUpdateView
    {
        public int MeasurementId { get; set; }
        public int? Channel { get; set; }
        public string Values { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime? UpdatedOn { get; set; }
    }
}
