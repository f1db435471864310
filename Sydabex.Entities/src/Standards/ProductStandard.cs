/*
 * Join entity linking one product to one standard. Each of its two integer keys is paired with a
 * navigation property.
 */
using Sydabex.Core.Entity;
using Sydabex.Entities.Products;

namespace Sydabex.Entities.Standards
{
    public class ProductStandard : BaseEntity
    {
        public int StandardId { get; set; }

        public int ProductId { get; set; }

        public virtual Product Product { get; set; }

        // Navigation properties
        public virtual Standard Standard { get; set; }
    }
}
