/*
 * Describes one status change on an order item: who made it, an explanation, a password re-entry
 * flag, and both local and UTC creation times.
 */
using System;
using Sydabex.Core.Lib.Utils;

namespace Sydabex.Data.Views.Orders.Items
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
        /// Computed on each read from the two name parts by StringUtils.ComposeFullName.
        /// </summary>
        public string EmployeeFullName => StringUtils.ComposeFullName(EmployeeFirstName, EmployeeLastName);
    }
}
