/*
 * Event carrying a count of added assets alongside service order item ids; the count is passed in
 * separately and is not taken from the array's length.
 */
namespace Sydabex.Services.Events.OrderItems
{
    public class AddingAssetsToOrderCompetedEvent
    {
        public AddingAssetsToOrderCompetedEvent(int countAddedAssets, int[] serviceOrderItemIds)
        {
            CountAddedAssets = countAddedAssets;
            ServiceOrderItemIds = serviceOrderItemIds;
        }

        public int CountAddedAssets { get; }

        public int[] ServiceOrderItemIds { get; }
    }
}
