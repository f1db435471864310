/*
 * MediatR notification pairing an asset ID with a service order item ID. Each constructor argument
 * maps onto one get-only property.
 */
using MediatR;

namespace MeasurementCommon.Service.Communications.Events.Measurements
{
    public class MeasurementFormCreatedEvent : INotification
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
