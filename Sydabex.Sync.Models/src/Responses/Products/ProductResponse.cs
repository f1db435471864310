/*
 * Describes a catalogue product: names, descriptions, part number, type, flags, modification time
 * and optional links to a manufacturer, category and parent grouped product, plus price and
 * weight.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Sync.Models.Responses.Products
{
    public sealed class ProductResponse : BaseResponse
    {
        public bool         IsGeneric { get; set; }

        public bool         IsDiscontinued { get; set; }

        public int?         ParentGroupedProductId { get; set; }

        public string       Name { get; set; }

        public string       ShortDescription { get; set; }

        public string       FullDescription { get; set; }

        public string       ManufacturerPartNumber { get; set; }

        public DateTime?    ModifiedOnUtc { get; set; }
        
        /// <summary>
        /// Typed as the ProductType enum despite the Id suffix, so it holds an enum value rather
        /// than a row id.
        /// </summary>
        public ProductType  ProductTypeId { get; set; }
        
        public int?         ManufacturerId { get; set; }
        
        public int?         CategoryId { get; set; }

        public bool         HasManual { get; set; }

        public bool         HasImage { get; set; }

        /// <summary>
        /// Price and Weight are non-nullable decimals, so unset values read as zero.
        /// </summary>
        public decimal      Price { get; set; }

        public decimal      Weight { get; set; }
    }
}
