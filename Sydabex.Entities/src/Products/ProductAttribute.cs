using System;
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Products
{
    /// <summary>
    /// Represents a varied attribute value decided by the attribute assigned
    /// </summary>
    public class ProductAttribute : BaseEntity
    {
        /// <summary>
        /// Value is free text and its meaning depends on the linked attribute.
        /// </summary>
        public int ProductId { get; set; }

        public int AttributeId { get; set; }

        public string Value { get; set; }

        // Navigation properties
        public virtual Product Product { get; set; }
        public virtual Attribute Attribute { get; set; }
    }
}
