/*
 * A MediatR notification carrying a client vendor id, an internal flag and a PaymentStatus value.
 */
using MediatR;
using Sydabex.Core.Lib.Enums;

namespace ServiceOrderCommon.Service.Communications.Events.Order;

public class PaymentStatusUpdatedEvent(int clientVendorId, bool isInternal, PaymentStatus paymentStatus) : INotification
{
    public int ClientVendorId { get; } = clientVendorId;

    /// <summary>
    /// Holds the isInternal constructor argument; the property name drops the Is prefix.
    /// </summary>
    public bool Internal { get; } = isInternal;

    public PaymentStatus PaymentStatus { get; } = paymentStatus;
}
