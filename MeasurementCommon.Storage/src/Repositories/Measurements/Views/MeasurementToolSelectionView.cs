namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// Pairs a service order item with a parameter that needs a tool.
    /// </summary>
    public class MeasurementToolSelectionView
    {
        /// <summary>
        /// Service order item identity.
        /// </summary>
        public int ServiceOrderItemId { get; set; }
        /// <summary>
        /// Parameter identity.
        /// </summary>
        public int ParameterId { get; set; }
    }
}
