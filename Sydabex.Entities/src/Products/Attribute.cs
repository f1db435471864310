using Sydabex.Core.Entity;
using Sydabex.Entities.Assets;
using System.Collections.Generic;

using Sydabex.Core.Lib.Enums;

namespace Sydabex.Entities.Products
{
    /// <summary>
    /// Represents additional attributes such as Tool Features etc
    /// </summary>
    public class Attribute : BaseEntity
    {
        /// <summary>
        /// A null CompanyId leaves the attribute with no company scope.
        /// </summary>
        public int? CompanyId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Indicates whether is service for services checkboxes
        /// </summary>
        public bool IsService { get; set; }
        /// <summary>
        /// AttributeScope sets which kind of record the attribute applies to.
        /// </summary>
        public AttributeScope AttributeScope { get; set; }

        public virtual ICollection<ToolAttribute> ToolAttributes { get; set; }
        public virtual ICollection<ProductAttribute> ProductAttributes { get; set; }
        public virtual ICollection<AssetAttribute> AssetAttributes { get; set; }
        public virtual ICollection<ToolRangeAttribute> ToolRangeAttributes { get; set; }
    }
}
