/*
 * MediatR notification that the agreement changed for some items of one order, carrying the order,
 * the item ids, the company and the client's local time.
 */
using System;
using MediatR;

namespace ServiceOrderCommon.Service.Communications.Events.OrderItem
{
    public sealed class OrderItemAgreementChangedEvent : INotification
    {
        public OrderItemAgreementChangedEvent(int serviceOrderId, int[] serviceOrderItemIds, int companyId, DateTime clientLocalTime)
        {
            ServiceOrderId = serviceOrderId;
            ServiceOrderItemIds = serviceOrderItemIds;
            CompanyId = companyId;
            ClientLocalTime = clientLocalTime;
        }

        public int ServiceOrderId { get; }
        public int CompanyId { get; }
        /// <summary>
        /// Stored exactly as passed; the constructor does no time-zone conversion.
        /// </summary>
        public DateTime ClientLocalTime { get; }
        public int[] ServiceOrderItemIds { get; }
    }
}
