using System;
using System.Linq;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Extensions
{
    public static class EnumExtension
    {
        /// <summary>
        /// The selected months as month numbers, January = 1, in calendar order.
        /// </summary>
        public static int[] ToMonthArray(this Months months)
        {
            return Enumerable.Range(1, 12)
                .Where(month => months.HasFlag((Months)(1 << (month - 1))))
                .ToArray();
        }

        /// <summary>
        /// Closed, completed, invoiced or paid: the order's work can no longer change.
        /// </summary>
        public static bool IsFinal(this ServiceOrderStatus status)
        {
            switch (status)
            {
                case ServiceOrderStatus.Closed:
                case ServiceOrderStatus.Completed:
                case ServiceOrderStatus.ReadyForInvoice:
                case ServiceOrderStatus.InvoiceCompleted:
                case ServiceOrderStatus.PaymentCompleted:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// A new or initial order has not been submitted yet.
        /// </summary>
        public static bool IsOrderNew(this ServiceOrderStatus status)
        {
            return status == ServiceOrderStatus.New || status == ServiceOrderStatus.Initial;
        }

        public static bool IsOrderSubmitted(this ServiceOrderStatus status)
        {
            return !status.IsOrderNew();
        }

        /// <summary>
        /// Taxation by repairs (the default) taxes the order; any other taxation exempts it.
        /// </summary>
        public static bool IsTaxExempt(this ServiceTaxationType taxation)
        {
            return taxation != ServiceTaxationType.ByRepairs;
        }
    }
}
