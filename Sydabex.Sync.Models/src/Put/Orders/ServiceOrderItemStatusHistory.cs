/*
 * Logs one status change on an order item: the previous and selected status names, the employee,
 * an explanation, a password re-entry flag and a non-nullable CreatedOn.
 */
using System;

namespace Sydabex.Sync.Models.Put.Orders
{
    public sealed class ServiceOrderItemStatusHistory : PutBase
    {
        public string PreviousStatusName { get; set; }
        public string SelectedStatusName { get; set; }
        public int ServiceOrderItemId { get; set; }
        public int EmployeeId { get; set; }
        public string Explanation { get; set; }
        public bool IsPasswordReentered { get; set; }
        public DateTime CreatedOn { get; set; }
    }
}
