/*
 * A MediatR notification carrying a count of updated order items, set once at construction.
 */
using MediatR;

namespace ServiceOrderCommon.Service.Communications.Events.OrderItem;

public sealed class UpdatingOrderItemsCompletedEvent(int countUpdatedOrderItems) : INotification
{
    public int CountUpdatedOrderItems { get; } = countUpdatedOrderItems;
}
