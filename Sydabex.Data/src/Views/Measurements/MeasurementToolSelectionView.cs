/*
 * Pairs a service order item id with a parameter id, and holds no other data.
 */
namespace Sydabex.Data.Views.Measurements
{
    public class MeasurementToolSelectionView
    {
        public int ServiceOrderItemId { get; set; }

        public int ParameterId { get; set; }
    }
}
