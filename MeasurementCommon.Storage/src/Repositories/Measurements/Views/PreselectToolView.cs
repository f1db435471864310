namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// Data for preselecting tools for a measurement set of an order item.
    /// </summary>
    public sealed class PreselectToolView
    {
        public int ServiceOrderItemId { get; set; }
        public int MeasurementSetId { get; set; }
        public int AssetId { get; set; }
        public int ServiceOrderId { get; set; }
        /// <summary>
        /// True if the primary tool need to be preselected.
        /// </summary>
        public bool IsPrimaryToolEnabled { get; set; }
        /// <summary>
        /// True if the secondary tool need to be preselected.
        /// </summary>
        public bool IsSecondaryToolEnabled { get; set; }
        /// <summary>
        /// True if neither the primary nor the secondary tool is to be preselected.
        /// </summary>
        public bool ToolSelectionNotAvailable()
        {
            // Selection is skipped only when both flags are false.
            return !IsPrimaryToolEnabled && !IsSecondaryToolEnabled;
        }
    }
}
