/*
 * Stores one attribute value for one asset: AssetId and AttributeId name the pair, and Value holds
 * the text, with navigation to both ends; it backs Asset.AssetAttributes.
 */
using Sydabex.Core.Entity;
using Sydabex.Entities.Products;
using Attribute = Sydabex.Entities.Products.Attribute;

namespace Sydabex.Entities.Assets
{
    public class AssetAttribute : BaseEntity
    {
        #region Properties

        public int AssetId { get; set; }

        public int AttributeId { get; set; }

        public string Value { get; set; }

        #endregion

        #region Navigation Properties

        public virtual Asset Asset { get; set; }
        public virtual Attribute Attribute { get; set; }

        #endregion
    }
}
