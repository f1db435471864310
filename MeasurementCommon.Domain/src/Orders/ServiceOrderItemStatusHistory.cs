/*
 * Records one status change of a service order item: the chosen and prior status names, the
 * employee, an explanation and whether a password was re-entered. Create fills these fields and
 * sets CreatedOn to the client's local time. It leaves CreatedOnUtc, UpdatedOnUtc and DataVersion
 * at their default values.
 */
using System;
using Sydabex.Core.Entities;

namespace MeasurementCommon.Domain.Models.Orders
{
    public class ServiceOrderItemStatusHistory : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata, IRowVersion
    {
        public string SelectedStatusName { get; set; }
        public string PreviousStatusName { get; set; }
        public int ServiceOrderItemId { get; set; }
        public int EmployeeId { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        /// <summary>
        /// Holds the client-local time passed to Create, kept apart from the UTC stamp in
        /// CreatedOnUtc.
        /// </summary>
        public DateTime CreatedOn { get; set; }
        public string Explanation { get; set; }
        public bool IsPasswordReentered { get; set; }

        public string GetMetadata()
        {
            // Pipe-joined summary; item 42, status "Done" and employee 7 give "42|Done|7".
            return $"{ServiceOrderItemId}|{SelectedStatusName}|{EmployeeId}";
        }

        public static ServiceOrderItemStatusHistory Create(DateTime clientLocalTime, string selectedStatusName, int serviceOrderItemId, int employeeId, string explanation, bool isPasswordReentered, string previousStatusName)
        {
            return new ServiceOrderItemStatusHistory
                {
                    CreatedOn = clientLocalTime,
                    SelectedStatusName = selectedStatusName,
                    ServiceOrderItemId = serviceOrderItemId,
                    EmployeeId = employeeId,
                    Explanation = explanation,
                    IsPasswordReentered = isPasswordReentered,
                    PreviousStatusName = previousStatusName
                };
        }

        public byte[] DataVersion { get; set; }
    }
}
