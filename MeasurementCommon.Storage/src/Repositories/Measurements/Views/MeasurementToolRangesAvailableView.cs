namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// View that contains information that tools selected for measurement point has ranges 
    /// </summary>
    public class MeasurementToolRangesAvailableView
    {
        /// <summary>
        /// Identity of the measurement tool.
        /// </summary>
        public int MeasurementToolId { get; set; }
        /// <summary>
        /// If true measurement tool in measurement set has at least one range.
        /// </summary>
        public bool IsToolRangesAvailable { get; set; }
    }
}
