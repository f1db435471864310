/*
 * A MediatR notification pairing an order id with a text message; both are fixed at construction.
 */
using MediatR;

namespace ServiceOrderCommon.Service.Communications.Events.Order;

public sealed class OrderTaxInfoUpdatedEvent(int serviceOrderId, string message)
    : INotification
{
    public string Message { get; } = message;

    public int ServiceOrderId { get; } = serviceOrderId;
}
