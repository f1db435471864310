namespace Sydabex.Mobile.Synchronization.Domain.Models.Products
{
    using System;

    using Sydabex.Core.Entity;
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// Product
    /// </summary>
    public class Product : BaseEntity 
    {
        /// <summary>
        /// Gets or sets IsGeneric
        /// </summary>
        public bool IsGeneric { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether instrument is discontinued and/or no longer available
        /// </summary>
        public bool IsDiscontinued { get; set; }

        /// <summary>
        /// Gets or sets ParentGroupedProductId
        /// </summary>
        public int? ParentGroupedProductId { get; set; }
        
        /// <summary>
        /// Gets or sets Product's Equipment Name (Eg.: Agilent 32902203)
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets Product Type
        /// </summary>
        public ProductType ProductTypeId { get; set; }

        /// <summary>
        /// Gets or sets the Short Description
        /// </summary>
        public string ShortDescription { get; set; }

        /// <summary>
        /// Gets or sets the Long Description
        /// </summary>
        public string FullDescription { get; set; }

        /// <summary>
        /// Gets or sets the Manufacturer Part Number  EG: 32902203
        /// </summary>
        public string ManufacturerPartNumber { get; set; }

        /// <summary>
        /// Gets or sets the Modified On
        /// </summary>
        public DateTime? ModifiedOnUtc { get; set; }

        /// <summary>
        /// Gets or sets the ManufacturerId
        /// </summary>
        public int? ManufacturerId { get; set; }

        /// <summary>
        /// Gets or sets the CategoryId
        /// </summary>
        public int? CategoryId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this Product has a User Manual attached
        /// </summary>
        public bool HasManual { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this Product has a picture attachment
        /// </summary>
        public bool HasImage { get; set; }

        /// <summary>
        /// Gets or sets the Price
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// Gets or sets the Weight on Shipping
        /// </summary>
        public decimal Weight { get; set; }
    }
}
