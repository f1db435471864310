/*
 * MediatR notification carrying one processed-item count, set once at construction and read-only
 * afterwards.
 */
using MediatR;

namespace ServiceOrderCommon.Service.Communications.Events
{
    public sealed class AllProcessedItemsCountEvent : INotification
    {
        public AllProcessedItemsCountEvent(int itemsCount)
        {
            ItemsCount = itemsCount;
        }

        public int ItemsCount { get; }
    }
}
