/*
 * Describes a product with its flags, descriptions, part number, type, price and weight. It has
 * optional keys to a manufacturer, a category and a parent grouped product. Only the category and
 * manufacturer keys have navigation properties.
 */
using System;
using Sydabex.Core.Entity;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Commons;

using Sydabex.Core.Lib.Enums;

namespace Sydabex.Entities.Products
{
    /// <summary>
    /// Represents tool (product) entity in the system.
    /// </summary>
    public class Product : BaseEntity
    {
        public bool IsGeneric { get; set; }

        public bool IsDiscontinued { get; set; }

        /// <summary>
        /// Nullable key to another product. No navigation is declared for it, so the parent must be
        /// looked up by this Id.
        /// </summary>
        public int? ParentGroupedProductId { get; set; }

        public string Name { get; set; }

        public string ShortDescription { get; set; }

        public string FullDescription { get; set; }

        public string ManufacturerPartNumber { get; set; }

        public DateTime? ModifiedOnUtc { get; set; }

        /// <summary>
        /// Despite the Id suffix, this holds a ProductType enum value directly, not a key to
        /// another row.
        /// </summary>
        public ProductType ProductTypeId { get; set; }

        public int? ManufacturerId { get; set; }

        public int? CategoryId { get; set; }

        public bool HasManual { get; set; }

        public bool HasImage { get; set; }

        /// <summary>
        /// Non-nullable decimal, so a product without a set price reads as 0.
        /// </summary>
        public decimal Price { get; set; }

        public decimal Weight { get; set; }
        public virtual Category Category { get; set; }
        public virtual Manufacturer Manufacturer { get; set; }
    }
}
