using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Entities.Orders;
using Sydabex.Entities.Price;
using Sydabex.Entities.Schedules;

namespace Sydabex.Entities.Levels
{
    /// <summary>
    /// Represents a ServiceOption entity that serves as a common enumerator for Service Orders and Service Schedules Questions
    /// </summary>
    public class ServiceOption : BaseEntity
    {         
        /// <summary>
        /// Represents the name of the service option
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Represents the description of the service option
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Determines if the parameters for the service option are entered in evaluation or final report mode
        /// </summary>
        public ServiceSystemMode SystemMode { get; set; }

        /// <summary>
        /// Determines if the service option is deleted
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Represents whether the service option will not be displayed to technicians that require to check if the service option is necessary to include in the service
        /// </summary>
        public bool HideFromChecklist { get; set; }

        /// <summary>
        /// Represents the display order in which this task in relation to others tasks of the same service level
        /// </summary>
        public int DisplayOrder { get; set; }

        /// <summary>
        /// Determines if the service option is priced by category
        /// </summary>
        public bool PriceByCategory { get; set; }

        /// <summary>
        /// Determines if the service option is priced by channel
        /// </summary>
        public bool PriceByChannel { get; set; }

        /// <summary>
        /// Determines if the service option is priced by attribute
        /// </summary>
        public bool PriceByAttribute { get; set; }

        /// <summary>
        /// The foreign key to the service group the level belongs to
        /// </summary>
        public int ServiceGroupId { get; set; }
        
        /// <summary>
        /// The related service group navigation property
        /// </summary>
        public virtual ServiceGroup ServiceGroup { get; set; }
        
        /// <summary>
        /// The related service tasks list
        /// </summary>
        public virtual ICollection<ServiceTask> ServiceTasks { get; set; }

        /// <summary>
        /// The related service schedule option list
        /// </summary>
        public virtual ICollection<ServiceScheduleOption> ServiceScheduleOptions { get; set; }

        /// <summary>
        /// Represents the parameter selector for service order option
        /// </summary>
        public virtual ICollection<ServiceOptionParameter> ServiceOptionParameters { get; set; }

        /// <summary>
        /// Represents the custom field selector for service order option
        /// </summary>
        public virtual ICollection<ServiceOptionField> ServiceOptionFields { get; set; }

        /// <summary>
        /// The related collection of client service pricing
        /// </summary>
        public virtual ICollection<ServiceAgreementOption> ServiceAgreementOptions { get; set; }
    }
}
