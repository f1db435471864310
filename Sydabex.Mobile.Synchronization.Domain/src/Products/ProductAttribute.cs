namespace Sydabex.Mobile.Synchronization.Domain.Models.Products
{
    using System;
    using Sydabex.Core.Entity;
    using Attribute = Sydabex.Mobile.Synchronization.Domain.Models.Products.Attribute;

    /// <summary>
    /// Product Attribute Values
    /// </summary>
    public class ProductAttribute : BaseEntity 
    {
        /// <summary>
        /// Gets or sets the Product type of this Value
        /// </summary>
        public int ProductId { get; set; }

        /// <summary>
        /// Gets or sets the Product Attribute
        /// </summary>
        public int AttributeId { get; set; }

        /// <summary>
        /// Gets or sets the Value for this Product Attribute
        /// </summary>
        public string Value { get; set; }
    }
}
