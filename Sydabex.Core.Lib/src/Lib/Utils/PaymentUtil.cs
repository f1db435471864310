using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Utils
{
    public static class PaymentUtil
    {
        /// <summary>
        /// Internal orders and orders paid in full need no action; an order not invoiced yet is
        /// unpaid; an invoiced order with a balance is due, unless it is already past due, which
        /// stays.
        /// </summary>
        public static void UpdatePaymentStatus(bool isInternal, decimal? grandTotal, decimal? paidAmount,
            DateTime? invoicedOn, ref PaymentStatus paymentStatus)
        {
            if (isInternal || paidAmount.GetValueOrDefault() >= grandTotal.GetValueOrDefault())
            {
                paymentStatus = PaymentStatus.NoActionRequired;
            }
            else if (!invoicedOn.HasValue)
            {
                paymentStatus = PaymentStatus.Unpaid;
            }
            else if (paymentStatus != PaymentStatus.PaymentAfterDue)
            {
                paymentStatus = PaymentStatus.PaymentDue;
            }
        }
    }
}
