using System;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// The technician who last updated a measurement of a point.
    /// </summary>
    public sealed class TechnicianView
    {
        public int? UpdatedById { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime? UpdatedOn { get; set; }
    }
}
