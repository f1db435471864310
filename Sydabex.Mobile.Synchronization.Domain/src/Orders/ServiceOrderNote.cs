using System;
using Sydabex.Core.Entities;
using Sydabex.Core.Entity;
using Sydabex.Database.Interfaces;
using Sydabex.Core.Lib.Enums;
using MsEmployee = Sydabex.Mobile.Synchronization.Domain.Models.Companies.Employee;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Orders
{
    /// <summary>
    /// Class ServiceOrderNote
    /// </summary>
    public class ServiceOrderNote : BaseEntity, ICreatedOnUtc, ILocallyAdded
    {
        /// <summary>
        /// Gets or sets the service order identifier.
        /// </summary>
        /// <value>The service order identifier.</value>
        public int ServiceOrderId { get; set; }

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>The date.</value>
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets the owner identifier.
        /// </summary>
        /// <value>The owner identifier.</value>
        public int? OwnerId { get; set; }

        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        /// <value>The owner.</value>
        public string Owner { get; set; }

        /// <summary>
        /// Gets or sets the short message.
        /// </summary>
        /// <value>The short message.</value>
        public string ShortMessage { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the attachments.
        /// </summary>
        /// <value>The attachments.</value>
        public string Attachments { get; set; }

        /// <summary>
        /// Get or set the type.
        /// </summary>
        /// <value>ServiceOrderNoteType</value>
        public ServiceOrderNoteType ServiceOrderNoteType { get; set; }

        /// <summary>
        /// Gets or sets the service order.
        /// </summary>
        /// <value>The service order.</value>
        public virtual ServiceOrder ServiceOrder { get; set; }

        /// <summary>
        /// Gets or sets the owner employee.
        /// </summary>
        /// <value>The owner employee.</value>
        public virtual MsEmployee OwnerEmployee { get; set; }
        
        /// <summary>
        /// Gets or sets the created on UTC.
        /// </summary>
        /// <value>The created on UTC.</value>
        public DateTime CreatedOnUtc { get; set; }
        /// <summary>
        ///  Returns true if the entity exists locally only and hasn't been submitted to the server yet
        /// </summary>
        public bool IsLocallyAdded { get; set; }
    }
}
