/*
 * Records a product part id against a required category id, with optional manufacturer and product
 * ids, as a BaseEntity row.
 */
namespace Sydabex.Mobile.Synchronization.Domain.Models.Products
{
    using Sydabex.Core.Entity;
    using Sydabex.Mobile.Synchronization.Domain.Models.Commons;

    /// <summary>
    /// Product Part Compatability
    /// </summary>
    public class ProductPartCompatability : BaseEntity 
    {
        public int ProductPartId { get; set; }

        public int CategoryId { get; set; }

        /// <summary>
        /// Nullable, so a row may leave the manufacturer unset while still naming a category.
        /// </summary>
        public int? ManufacturerId { get; set; }

        /// <summary>
        /// Null leaves the row without a specific product.
        /// </summary>
        public int? ProductId { get; set; }
    }
}
