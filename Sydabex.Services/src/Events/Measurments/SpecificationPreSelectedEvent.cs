/*
 * Immutable event recording a specification pre-selected for an asset within a service order item.
 */
namespace Sydabex.Services.Events.Measurments
{
    public class SpecificationPreSelectedEvent
    {
        public SpecificationPreSelectedEvent(int assetId, int serviceOrderItemId)
        {
            AssetId = assetId;
            ServiceOrderItemId = serviceOrderItemId;
        }

        public int AssetId { get; }

        public int ServiceOrderItemId { get; }
    }
}
