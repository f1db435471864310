using System;

namespace Sydabex.Core.Lib.Calculation
{
    public static class ServiceOrderCalculation
    {
        /// <summary>
        /// Payment is due the grace period's number of days after the invoice; an order not
        /// invoiced yet has no due date.
        /// </summary>
        public static DateTime? PaymentDue(DateTime? invoicedOn, int gracePeriod)
        {
            return invoicedOn?.AddDays(gracePeriod);
        }
    }
}
