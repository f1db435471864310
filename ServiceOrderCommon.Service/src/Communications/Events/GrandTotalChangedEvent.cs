/*
 * Internal MediatR notification holding an order id with its previous and new grand totals, both
 * nullable; OrderEventHandler passes both to the contract PO balance update.
 */
using MediatR;

namespace ServiceOrderCommon.Service.Communications.Events
{
    internal sealed class GrandTotalChangedEvent : INotification
    {
        public GrandTotalChangedEvent(int serviceOrderId, decimal? oldGrandTotal, decimal? grandTotal)
        {
            OrderId = serviceOrderId;
            OldGrandTotal = oldGrandTotal;
            GrandTotal = grandTotal;
        }
        public decimal? GrandTotal { get; }
        public decimal? OldGrandTotal { get; }
        public int OrderId { get; }
    }
}
