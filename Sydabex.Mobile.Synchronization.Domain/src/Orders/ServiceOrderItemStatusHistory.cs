using System;
using Sydabex.Core.Helpers;
using Sydabex.Core.Entity;using Sydabex.Database.Interfaces;
using Sydabex.Core.Entities;
using MsEmployee = Sydabex.Mobile.Synchronization.Domain.Models.Companies.Employee;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Orders
{
    /// <summary>
    /// Class ServiceOrderItemStatusHistory
    /// </summary>
    public class ServiceOrderItemStatusHistory : BaseEntity, IDataVersion,  ILocallyAdded
    {
        /// <summary>
        /// Gets or sets the name of the previous status.
        /// </summary>
        /// <value>The name of the previous status.</value>
        public string PreviousStatusName { get; set; }

        /// <summary>
        /// Gets or sets the name of the selected status.
        /// </summary>
        /// <value>The name of the selected status.</value>
        public string SelectedStatusName { get; set; }

        /// <summary>
        /// Gets or sets the service order item identifier.
        /// </summary>
        /// <value>The service order item identifier.</value>
        public int ServiceOrderItemId { get; set; }

        /// <summary>
        /// Gets or sets the employee identifier.
        /// </summary>
        /// <value>The employee identifier.</value>
        public int EmployeeId { get; set; }

        /// <summary>
        /// Gets or sets the explanation.
        /// </summary>
        /// <value>The explanation.</value>
        public string Explanation { get; set; }

        /// <summary>
        /// Gets or sets whether the user reentered his/her password
        /// </summary>
        public bool IsPasswordReentered { get; set; }

        /// <summary>
        /// Gets or sets the created on.
        /// </summary>
        /// <value>The created on.</value>
        public DateTime CreatedOn { get; set; }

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

        /// <summary>
        /// Gets or sets the service order item.
        /// </summary>
        /// <value>The service order item.</value>
        public virtual ServiceOrderItem ServiceOrderItem { get; set; }

        /// <summary>
        /// Gets or sets the data version.
        /// </summary>
        /// <value>The data version.</value>
        public byte[] DataVersion { get; set; }
        /// <summary>
        /// Returns true if the entity exists locally only and hasn't been submitted to the server yet
        /// </summary>
        public bool IsLocallyAdded { get; set; }
    }
}
