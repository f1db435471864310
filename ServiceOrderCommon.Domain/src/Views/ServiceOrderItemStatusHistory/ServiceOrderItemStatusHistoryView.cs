/*
 * Read model of one status change: previous and selected status names, the employee, an
 * explanation, a password re-entry flag and local and UTC creation times.
 */
using System;
using Sydabex.Core.Lib.Utils;

namespace ServiceOrderCommon.Domain.Views.ServiceOrderItemStatusHistory
{
    public sealed class ServiceOrderItemStatusHistoryView
    {
        public string PreviousStatusName { get; set; }
        public string SelectedStatusName { get; set; }
        public string EmployeeFirstName { get; set; }
        public string EmployeeLastName { get; set; }
        public string Explanation { get; set; }
        public bool IsPasswordReentered { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime CreatedOnUtc { get; set; }

        /// <summary>
        /// Computed on every read from the two name parts through StringUtils.ComposeFullName; it
        /// is not stored.
        /// </summary>
        public string EmployeeFullName => StringUtils.ComposeFullName(EmployeeFirstName, EmployeeLastName);
        
    }
}
