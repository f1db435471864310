namespace Sydabex.Mobile.Synchronization.Domain.Models.Orders
{
    using Sydabex.Core.Entity;

    /// <summary>
    /// Service Charge
    /// </summary>
    public class ServiceCharge : BaseEntity
    {
        /// <summary>
        /// Gets or sets the name of this charge such as <c>"Same Day Shipping"</c>
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the OrderItemUnitName, this name is used to describe the Maximum Units this Limit is against, for example
        /// Delivered to Site comes as $0.50 / Mile, thus this is Mile then
        /// </summary>
        public string UnitName { get; set; }

        /// <summary>
        /// Gets or sets the Estimated Units that will be charged based on guesstimates would be Zero if no Max Unit is used, this 
        /// would be used to give client estimated prices when ordering services online
        /// </summary>
        public decimal EstimatedUnits { get; set; }

        /// <summary>
        /// Gets or sets the Company Id
        /// </summary>
        public int CompanyId { get; set; }
    }
}
