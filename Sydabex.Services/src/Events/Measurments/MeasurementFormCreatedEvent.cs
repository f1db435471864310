/*
 * Immutable event data: a measurement form was created for the given asset and service order item.
 */
namespace Sydabex.Services.Events.Measurments
{
    public class MeasurementFormCreatedEvent
    {

        public MeasurementFormCreatedEvent(int assetId, int serviceOrderItemId)
        {
            AssetId = assetId;
            ServiceOrderItemId = serviceOrderItemId;
        }

        public int AssetId { get; }

        public int ServiceOrderItemId { get; }
    }
}
