/*
 * Records a product as a part stocked by one company, with that company's display name, part
 * number, optional sale price, supplier text and quantity on hand. Its compatibility rows list
 * what the part fits.
 */
using Sydabex.Core.Entity;
using Sydabex.Entities.Companies;
using System.Collections.Generic;

namespace Sydabex.Entities.Products
{
    // Represents a product part setup in the system
    public class ProductPart : BaseEntity
    {
        public int CompanyId { get; set; }
        public int ProductId { get; set; }
        public string DisplayName { get; set; }
        public string DisplayPartNumber { get; set; }
        /// <summary>
        /// Nullable, unlike Product.Price, so a part may have no company-specific sale price at
        /// all.
        /// </summary>
        public decimal? UnitSalePrice { get; set; }
        public string SupplierInformation { get; set; }
        /// <summary>
        /// Plain int. Nothing here stops it from going negative.
        /// </summary>
        public int QuantityOnHand { get; set; }

        // Navigation properties
        public virtual Product Product { get; set; }
        public virtual Company Company { get; set; }
        public virtual ICollection<ProductPartCompatability> ProductPartCompatabilities { get; set; }
    }
}
