/*
 * MediatR notification pairing an asset ID with a service order item ID. Both values are read-only
 * after construction.
 */
using MediatR;

namespace MeasurementCommon.Service.Communications.Events.Measurements
{
    public class SpecificationPreSelectedEvent : INotification
    {
        public int AssetId { get; }

        public int ServiceOrderItemId { get; }

        public SpecificationPreSelectedEvent(int assetId, int serviceOrderItemId)
        {
            AssetId = assetId;
            ServiceOrderItemId = serviceOrderItemId;
        }
    }
}
