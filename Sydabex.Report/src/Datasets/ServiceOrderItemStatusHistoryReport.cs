/*
 * Serializable record of one status change on a service-order item: previous and selected status
 * names, explanation, password re-entry flag, local and UTC creation times, and the employee's id,
 * names and alias.
 */
using System;

namespace Sydabex.Report.Datasets
{
    [Serializable]
    public sealed class ServiceOrderItemStatusHistoryReport
    {
        public int ServiceOrderItemId { get; set; }

        public string PreviousStatusName { get; set; }

        public string SelectedStatusName { get; set; }

        public string Explanation { get; set; }

        public bool IsPasswordReentered { get; set; }

        public DateTime CreatedOn { get; set; }

        public DateTime CreatedOnUtc { get; set; }

        public int EmployeeId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Alias { get; set; }
    }
}
