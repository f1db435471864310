using System;

namespace MeasurementCommon.Storage.Repositories.Measurements.Filters
{
    /// <summary>
    /// Filter for an asset's measurement records; a null From or To leaves that side open.
    /// </summary>
    public sealed class MeasurementRecordFilter
    {
        public int AssetId { get; set; }
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
    }
}
