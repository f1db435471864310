using Sydabex.Core.Entity;

namespace Sydabex.Entities.Levels
{
    /// <summary>
    /// Represents the hour price or fixed value for a service task for the selected service type (i.e. Calibration in Company Site or Onsite Client
    /// </summary>
    public class ServiceTaskPrice : BaseEntity
    {
        /// <summary>
        /// The foreign key to the service pricing the service item holds a price for
        /// </summary>
        public int ServicePricingId { get; set; }

        /// <summary>
        /// The foreign key to the service task this price belongs to
        /// </summary>
        public int ServiceTaskId { get; set; }

        /// <summary>
        /// Represents the service type the price applies
        /// </summary>
        public int? ServiceTypeId { get; set; }

        /// <summary>
        /// Determines if this price represents a cost that accepts hours value
        /// </summary>
        public bool IsHourly { get; set; }

        /// <summary>
        /// The price value of this service item
        /// </summary>
        public decimal? Price { get; set; }

        /// <summary>
        /// Represents the attribute name when the service level pricing is priced by attribute
        /// </summary>
        public string AttributeName { get; set; }

        /// <summary>
        /// The related service pricing navigation property
        /// </summary>
        public virtual ServicePricing ServicePricing { get; set; }

        /// <summary>
        /// The related service task navigation property
        /// </summary>
        public virtual ServiceTask ServiceTask { get; set; }

        /// <summary>
        /// The related service type navigation property
        /// </summary>
        public virtual ServiceType ServiceType { get; set; }
    }
}
