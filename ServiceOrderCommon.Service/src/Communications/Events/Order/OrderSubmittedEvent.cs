/*
 * A MediatR notification carrying one order id and its order item ids, both exposed through
 * get-only properties.
 */
using MediatR;

namespace ServiceOrderCommon.Service.Communications.Events.Order;

public sealed class OrderSubmittedEvent(int serviceOrderId, int[] serviceOrderItemIds) : INotification
{
    public int ServiceOrderId { get; } = serviceOrderId;

    public int[] ServiceOrderItemIds { get; } = serviceOrderItemIds;
}
