/*
 * Order states, each number from 0 to 22 with its own name; IsFinal counts Closed through
 * PaymentCompleted, except DataEntry, DataReview and Ready, as final, and IsOrderNew counts only
 * New and Initial.
 */
namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// State of a service order.
    /// </summary>
    public enum ServiceOrderStatus
    {
        New = 0,
        Initial = 1,
        Submitted = 2,
        Opened = 3,
        Open = 4,
        Unassigned = 5,
        Assigned = 6,
        Pending = 7,
        Progress = 8,
        InProgress = 9,
        OnSite = 10,
        Offsite = 11,
        Working = 12,
        RepairQuote = 13,
        ClientReview = 14,
        Closed = 15,
        DataEntry = 16,
        DataReview = 17,
        /// <summary>
        /// ServiceOrderStatusEx.Completed maps to this value, not to Completed (19), so IsFinal
        /// returns false for it.
        /// </summary>
        Ready = 18,
        Completed = 19,
        ReadyForInvoice = 20,
        InvoiceCompleted = 21,
        PaymentCompleted = 22
    }
}
