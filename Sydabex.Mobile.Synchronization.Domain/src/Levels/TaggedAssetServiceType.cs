using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
    /// <summary>
    /// The price an option price takes for assets with the tag; null when unset.
    /// </summary>
    public class TaggedAssetServiceType : BaseEntity
    {
        public int TaggedAssetId { get; set; }

        public int ServiceOptionPriceId { get; set; }

        public decimal? Price { get; set; }

        public bool? IsHourly { get; set; }
    }
}
