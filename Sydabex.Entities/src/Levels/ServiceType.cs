using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Orders;

namespace Sydabex.Entities.Levels
{
    /// <summary>
    /// Represents a ServiceItem entity that defines a services granular component for each service group (i.e. Torque Wrench - Calibration In Company Site, Off Site or Onsite).
    /// A service item holds a parameter with a cost (or fixed amount)
    /// Services items are used to create service concept in order to calculate the order using a service charge price
    /// </summary>
    public class ServiceType : BaseEntity
    {
        /// <summary>
        /// Represents the foreign key to the service group the service item belongs
        /// </summary>
        public int ServiceGroupId { get; set; }

        /// <summary>
        /// Represents the foreign key to the category the service item belongs
        /// </summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// Represents if the service type has been deleted to avoid to be used in service calculations
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// The related service group navigation property
        /// </summary>
        public virtual ServiceGroup ServiceGroup { get; set; }

        /// <summary>
        /// The related category navigation property
        /// </summary>
        public virtual Category Category { get; set; }

        /// <summary>
        /// Represents the related service task price navigation property list
        /// </summary>
        public virtual ICollection<ServiceTaskPrice> ServiceTaskPrices { get; set; }
    }
}
