/*
 * Names an asset pool owned by one company; CheckinSopId and CheckoutSopId are optional, and null
 * means none is set.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Assets
{
    public class AssetPool : BaseEntity
    {
        public string Name { get; set; }

        public int CompanyId { get; set; }

        public int? CheckinSopId { get; set; }

        public int? CheckoutSopId { get; set; }
    }
}
