using System;
using Sydabex.Core.Helpers;
using Sydabex.Core.Entity;using Sydabex.Database.Interfaces;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Orders
{
    /// <summary>
    /// Class ServiceOrderItemField.
    /// </summary>
    public class ServiceOrderItemField : BaseEntity, IDataVersion, ILogDeleted , ILocallyAdded
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public ChecklistFieldType Type { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the template.
        /// </summary>
        /// <value>The template.</value>
        public string Template { get; set; }

        /// <summary>
        /// Gets or sets the service order item task identifier.
        /// </summary>
        /// <value>The service order item task identifier.</value>
        public int ServiceOrderItemTaskId { get; set; }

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
        /// Gets or sets the data version.
        /// </summary>
        /// <value>The data version.</value>
        public byte[] DataVersion { get; set; }

        /// <summary>
        /// Gets or sets the service order item task.
        /// </summary>
        /// <value>The service order item task.</value>
        public virtual ServiceOrderItemTask ServiceOrderItemTask { get; set; }

        /// <summary>
        /// Deletion description for a checklist field, alongside the ILogDeleted contract this
        /// class implements.
        /// </summary>
        public string GetDeleteInfo()
        {
            // The label comes from nameof rather than a literal, so renaming the class also
            // updates the text given to the base helper.
            return ComposeDeletionInfo(nameof(ServiceOrderItemField));
        }
    }
}
