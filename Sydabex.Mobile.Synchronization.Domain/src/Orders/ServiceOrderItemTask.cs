using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Helpers;
using Sydabex.Core.Entity;using Sydabex.Database.Interfaces;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;

using MsEmployee = Sydabex.Mobile.Synchronization.Domain.Models.Companies.Employee;


namespace Sydabex.Mobile.Synchronization.Domain.Models.Orders
{
    /// <summary>
    /// Class ServiceOrderItemTask
    /// </summary>
    public class ServiceOrderItemTask : BaseEntity, IDataVersion, ILogDeleted , ILocallyAdded
    {
        /// <summary>
        /// Gets or sets the name of the task.
        /// </summary>
        /// <value>The name of the task.</value>
        public string TaskName { get; set; }

        /// <summary>
        /// Gets or sets the service task description.
        /// </summary>
        /// <value>The service task description.</value>
        public string ServiceTaskDescription { get; set; }

        /// <summary>
        /// Gets or sets the service level description.
        /// </summary>
        /// <value>The service level description.</value>
        public string ServiceLevelDescription { get; set; }

        /// <summary>
        /// Gets or sets the text value.
        /// </summary>
        /// <value>The text value.</value>
        public string TextValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [hide from checklist].
        /// </summary>
        /// <value><c>true</c> if [hide from checklist]; otherwise, <c>false</c>.</value>
        public bool HideFromChecklist { get; set; }

        /// <summary>
        /// Gets or sets the availability.
        /// </summary>
        /// <value>The availability.</value>
        public ServiceTaskAvailability Availability { get; set; }

        /// <summary>
        /// Gets or sets the checklist pass fail.
        /// </summary>
        /// <value>The checklist pass fail.</value>
        public bool? ChecklistPassFail { get; set; }

        /// <summary>
        /// Gets or sets the display order.
        /// </summary>
        /// <value>The display order.</value>
        public int DisplayOrder { get; set; }

        /// <summary>
        /// Gets or sets the service task identifier.
        /// </summary>
        /// <value>The service task identifier.</value>
        public int? ServiceTaskId { get; set; }

        /// <summary>
        /// Gets or sets the service order item identifier.
        /// </summary>
        /// <value>The service order item identifier.</value>
        public int ServiceOrderItemId { get; set; }

        /// <summary>
        /// Gets or sets the service charge.
        /// </summary>
        /// <value>The service charge.</value>
        public decimal? ServiceCharge { get; set; }

        /// <summary>
        /// Gets or sets the time spent.
        /// </summary>
        /// <value>The time spent.</value>
        public decimal? TimeSpent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is hourly.
        /// </summary>
        /// <value><c>true</c> if this instance is hourly; otherwise, <c>false</c>.</value>
        public bool IsHourly { get; set; }

        /// <summary>
        /// Gets or sets the price.
        /// </summary>
        /// <value>The price.</value>
        public decimal? Price { get; set; }

        /// <summary>
        /// Gets or sets the as found details.
        /// </summary>
        /// <value>The as found details.</value>
        public string AsFoundDetails { get; set; }

        /// <summary>
        /// Gets or sets the as left details.
        /// </summary>
        /// <value>The as left details.</value>
        public string AsLeftDetails { get; set; }

        /// <summary>
        /// Gets or sets the updated by.
        /// </summary>
        /// <value>The updated by.</value>
        public string UpdatedBy { get; set; }

        /// <summary>
        /// Gets or sets the data version.
        /// </summary>
        /// <value>The data version.</value>
        public byte[] DataVersion { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is override.
        /// </summary>
        /// <value><c>true</c> if this instance is override; otherwise, <c>false</c>.</value>
        public bool Override { get; set; }

        /// <summary>
        /// Returns true if the entity exists locally only and hasn't been submitted to the server yet
        /// </summary>
        public bool IsLocallyAdded { get; set; }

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
        /// Gets or sets the service order item fields.
        /// </summary>
        /// <value>The service order item fields.</value>
        public virtual ICollection<ServiceOrderItemField> ServiceOrderItemFields { get; set; }

        /// <summary>
        /// Deletion description for an item task, matching the ILogDeleted contract this class
        /// implements. The fields under this task reference it through ServiceOrderItemTaskId.
        /// </summary>
        public string GetDeleteInfo()
        {
            // The type name is passed through nameof, so the helper always receives the current
            // class name.
            return ComposeDeletionInfo(nameof(ServiceOrderItemTask));
        }
    }
}
