namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// View that contains information about availability of as found and as left batches for service order item.
    /// </summary>
    public sealed class BatchAvailabilityView
    {
        /// <summary>
        /// Identity of service order item.
        /// </summary>
        public int ServiceOrderItemId { get; set; }
        /// <summary>
        /// If true as found batch exist in database.
        /// </summary>
        public bool AsFoundExist { get; set; }
        /// <summary>
        /// If true as left batch exist in database.
        /// </summary>
        public bool AsLeftExist { get; set; }
    }
}
