/*
 * Adds the assignee's first name, last name and department to the shared fulfilment order fields,
 * and combines them into one display string.
 */
using System.Diagnostics.CodeAnalysis;
using Sydabex.Data.Views.Orders;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.QueryViews.Orders
{
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public sealed class FulfilmentInternalOrderView : FulfilmentOrderBaseView, IQueryView
    {
        public string AssignedFirstName { get; set; }

        public string AssignedLastName { get; set; }

        public string AssignedDepartmentName { get; set; }

        /// <summary>
        /// Shows only the department when both name parts are null or empty; otherwise department
        /// QA with names F and L gives "QA (F L)".
        /// </summary>
        public string AssignedTo =>
            string.IsNullOrEmpty(AssignedFirstName) &&
            string.IsNullOrEmpty(AssignedLastName)
                ? AssignedDepartmentName
                : $"{AssignedDepartmentName} ({AssignedFirstName} {AssignedLastName})";
    }
}
