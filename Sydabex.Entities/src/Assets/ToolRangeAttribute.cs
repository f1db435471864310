/*
 * Stores one attribute value for one tool range with creation and update times; the alias points
 * Attribute at the product attribute type rather than System.Attribute.
 */
using System;
using Sydabex.Core.Entities;
using Sydabex.Core.Entity;
using Attribute = Sydabex.Entities.Products.Attribute;

namespace Sydabex.Entities.Assets
{
    public class ToolRangeAttribute : BaseEntity, IUpdatedOnUtc, ICreatedOnUtc
    {
        public DateTime UpdatedOnUtc { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public int ToolRangeId { get; set; }
        public int AttributeId { get; set; }
        public string Value { get; set; }

        public virtual ToolRange ToolRange { get; set; }
        public virtual Attribute Attribute { get; set; }
    }
}
