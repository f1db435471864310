using System;
using Sydabex.Core.Entity;using MsEmployee = Sydabex.Mobile.Synchronization.Domain.Models.Companies.Employee;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Orders
{
    /// <summary>
    /// Class ServiceOrderItemStatusEmployee
    /// </summary>
    public class ServiceOrderItemStatusEmployee : BaseEntity
    {
        /// <summary>
        /// Gets or sets the service order item status identifier.
        /// </summary>
        /// <value>The service order item status identifier.</value>
        public int ServiceOrderItemStatusId { get; set; }

        /// <summary>
        /// Gets or sets the employee identifier.
        /// </summary>
        /// <value>The employee identifier.</value>
        public int EmployeeId { get; set; }

        /// <summary>
        /// Gets or sets the service order item status.
        /// </summary>
        /// <value>The service order item status.</value>
        public ServiceOrderItemStatus ServiceOrderItemStatus { get; set; }

        /// <summary>
        /// Gets or sets the employee.
        /// </summary>
        /// <value>The employee.</value>
        public MsEmployee Employee { get; set; }

        /// <summary>
        /// Gets or sets the updated on UTC.
        /// </summary>
        /// <value>The updated on UTC.</value>
        public DateTime UpdatedOnUtc { get; set; }

        /// <summary>
        /// Gets or sets the created on UTC.
        /// </summary>
        /// <value>The created on UTC.</value>
        public DateTime CreatedOnUtc { get; set; }
    }
}
