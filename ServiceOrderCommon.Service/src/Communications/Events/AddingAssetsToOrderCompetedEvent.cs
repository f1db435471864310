/*
 * MediatR notification with an added-asset count and item ids; OrderEventHandler reads only the
 * ids, bulk-adding each item's status to history.
 */
using MediatR;

namespace ServiceOrderCommon.Service.Communications.Events
{
    public class AddingAssetsToOrderCompetedEvent : INotification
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
