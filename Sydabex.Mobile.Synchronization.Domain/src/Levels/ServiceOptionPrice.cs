using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
    /// <summary>
    /// A price of a level's or option's service task under a service pricing, of the given price type.
    /// </summary>
    public class ServiceOptionPrice : BaseEntity
    {
        public int ServicePricingId { get; set; }

        public int? ServiceLevelId { get; set; }

        public int? ServiceOptionId { get; set; }

        public int ServiceTaskId { get; set; }

        public int PriceType { get; set; }
    }
}
