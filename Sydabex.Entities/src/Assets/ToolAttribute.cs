/*
 * Stores one attribute value for one tool; the alias makes Attribute refer to the product
 * attribute type, not System.Attribute.
 */
using Sydabex.Core.Entity;
using Sydabex.Entities.Products;
using Attribute = Sydabex.Entities.Products.Attribute;

namespace Sydabex.Entities.Assets
{
    public class ToolAttribute : BaseEntity
    {
        public int ToolId { get; set; }
        public int AttributeId { get; set; }
        public string Value { get; set; }

        public virtual Tool Tool { get; set; }
        public virtual Attribute Attribute { get; set; }
    }
}
