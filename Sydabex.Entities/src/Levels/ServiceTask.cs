using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Entities.Orders;

namespace Sydabex.Entities.Levels
{
    /// <summary>
    /// Represents a service task entity for a service level
    /// </summary>
    public class ServiceTask : BaseEntity
    {
        /// <summary>
        /// Represents the service level id in relation to the service task
        /// </summary>
        public int ServiceLevelId { get; set; }

        /// <summary>
        /// Represents the service option id in relation to the service task
        /// </summary>
        public int? ServiceOptionId { get; set; }

        /// <summary>
        /// Represents the service task properties which can be mandatory, optional, etc.
        /// This will configure in which way the task appears during order creation
        /// </summary>
        public ServiceTaskAvailability Availability { get; set; }

        /// <summary>
        /// Represents the service task description to be rendered
        /// </summary>
        public string TextValue { get; set; }
        
        /// <summary>
        /// Represents the description from the original source of the text value (i.e. NIST, UKAS, A2LA or other standard)
        /// </summary>
        public string ServiceCode { get; set; } 

        /// <summary>
        /// Represents wheter the service task has been deleted
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Represent the indetifier for the document from the original source of the text value (i.e. NIST, UKAS, A2LA or other standard)
        /// </summary>
        public string DocumentNumber { get; set; }

        /// <summary>
        /// Represent the section for the document from the original source of the text value (i.e. NIST, UKAS, A2LA or other standard)
        /// </summary>
        public string DocumentSection { get; set; }

        /// <summary>
        /// The related service option navigation property
        /// </summary>
        public virtual ServiceOption ServiceOption { get; set; }

        /// <summary>
        /// The related service level navigation property
        /// </summary>
        public virtual ServiceLevel ServiceLevel { get; set; }

        /// <summary>
        /// The set of servic prices which can be refereced to this service task
        /// </summary>
        public virtual ICollection<ServiceTaskPrice> ServiceTaskPrices { get; set; }

        /// <summary>
        /// Order item tasks that reference this task, so one task can be used by many order items.
        /// </summary>
        public virtual ICollection<ServiceOrderItemTask> ServiceOrderItemTasks { get; set; }
    }
}
