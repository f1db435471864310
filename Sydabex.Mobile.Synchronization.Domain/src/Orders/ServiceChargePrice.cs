namespace Sydabex.Mobile.Synchronization.Domain.Models.Orders
{
    using Sydabex.Core.Entity;

    /// <summary>
    /// Service Charge Price
    /// </summary>
    public class ServiceChargePrice : BaseEntity
    {
        /// <summary>
        /// Gets or sets the Fixed Charge for this Service Charge
        /// </summary>
        public decimal FixedCharge { get; set; }

        /// <summary>
        /// Gets or sets the Unit Charge after the free units
        /// </summary>
        public decimal PerUnitCharge { get; set; }

        /// <summary>
        /// Gets or sets the Free Units before units are measured per mile, hours...
        /// </summary>
        public int FreeUnits { get; set; }

        /// <summary>
        /// Gets or sets the Service Pricing Id
        /// </summary>
        public int ServicePricingId { get; set; }

        /// <summary>
        /// Gets or sets the Service Charge Id
        /// </summary>
        public int ServiceChargeId { get; set; }
    }
}
