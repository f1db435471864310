/*
 * Stores one compatibility rule for a product part: a required category, with optional
 * manufacturer and product keys that narrow it.
 */
using Sydabex.Core.Entity;
using Sydabex.Entities.Commons;

namespace Sydabex.Entities.Products
{
    // Represents the ProductPartCompatability setups in the system
    public class ProductPartCompatability : BaseEntity
    {
        public int ProductPartId { get; set; }
        public int CategoryId { get; set; }
        /// <summary>
        /// Both keys are nullable while CategoryId is required. A rule therefore always names a
        /// category and may leave manufacturer and product unset.
        /// </summary>
        public int? ManufacturerId { get; set; }
        public int? ProductId { get; set; }

        // Navigation properties
        public virtual ProductPart ProductPart { get; set; }
        public virtual Category Category { get; set; }
        public virtual Manufacturer Manufacturer { get; set; }
        public virtual Product Product { get; set; }
    }
}
