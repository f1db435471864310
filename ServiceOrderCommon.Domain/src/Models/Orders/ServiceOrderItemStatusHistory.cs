/*
 * Records one change of a service order item's status: the previous and selected status names, the
 * employee, an explanation and whether a password was re-entered. The two factories fill the same
 * fields from a client-local time, and GetMetadata keys the entry by item, new status and
 * employee.
 */
using System;
using Sydabex.Core.Entities;

namespace ServiceOrderCommon.Domain.Models.Orders
{
    public class ServiceOrderItemStatusHistory : BaseServiceOrderCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata, IRowVersion
    {
        public string PreviousStatusName { get; set; }
        public string SelectedStatusName { get; set; }
        public int ServiceOrderItemId { get; set; }

        public int EmployeeId { get; set; }
        public string Explanation { get; set; }
        public bool IsPasswordReentered { get; set; }
        /// <summary>
        /// Client-local time taken from the factories; neither factory sets CreatedOnUtc or
        /// UpdatedOnUtc.
        /// </summary>
        public DateTime CreatedOn { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public DateTime CreatedOnUtc { get; set; }

        public string GetMetadata()
        {
            return string.Format("{0}|{1}|{2}", ServiceOrderItemId, SelectedStatusName, EmployeeId);
        }

        public byte[] DataVersion { get; set; }

        // Essential public methods
        public static ServiceOrderItemStatusHistory CreateWithoutStatusChangeRoles(DateTime clientLocalTime, string selectedStatusName, int serviceOrderItemId, int employeeId,
            string previousStatusName, string explanation)
        {
            // IsPasswordReentered keeps its default false here. The parameter order differs from
            // Create, with previousStatusName before explanation, so positional calls must follow
            // each signature.
            return new ServiceOrderItemStatusHistory
            {
                CreatedOn = clientLocalTime,
                SelectedStatusName = selectedStatusName,
                ServiceOrderItemId = serviceOrderItemId,
                EmployeeId = employeeId,
                PreviousStatusName = previousStatusName,
                Explanation = explanation,
            };
        }

        public static ServiceOrderItemStatusHistory Create(DateTime clientLocalTime, string selectedStatusName, int serviceOrderItemId, int employeeId, string explanation,
            bool isPasswordReentered, string previousStatusName)
        {
            // Gives the same result as the factory above, except that IsPasswordReentered comes
            // from the caller.
            return new ServiceOrderItemStatusHistory
            {
                CreatedOn = clientLocalTime,
                SelectedStatusName = selectedStatusName,
                ServiceOrderItemId = serviceOrderItemId,
                EmployeeId = employeeId,
                Explanation = explanation,
                IsPasswordReentered = isPasswordReentered,
                PreviousStatusName = previousStatusName,
            };
        }
    }
}
