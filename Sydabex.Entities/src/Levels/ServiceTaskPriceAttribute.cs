using Sydabex.Core.Entity;

namespace Sydabex.Entities.Levels
{
    /// <summary>
    /// Represents the price attribute for each service task pricing when using price by attribute
    /// </summary>
    public class ServiceTaskPriceAttribute : BaseEntity
    {
        /// <summary>
        /// The foreign key to the service task price
        /// </summary>
        public int ServiceTaskPriceId { get; set; }

        /// <summary>
        /// Represents the attribute value
        /// </summary>
        public string AttributeValue { get; set; }

        /// <summary>
        /// The price value of the attribute
        /// </summary>
        public decimal? Price { get; set; }

        /// <summary>
        /// The related service task price navigation property
        /// </summary>
        public virtual ServiceTaskPrice ServiceTaskPrice { get; set; }
    }
}
