/*
 * CategoryAttribute stores one string value for an attribute on a category, together with a
 * company id, and has navigations to both the category and the attribute.
 */
namespace MeasurementCommon.Domain.Models.Catalog
{
    using Sydabex.Core.Entities;
    using MeasurementCommon.Domain.Models.Attributes;

    public class CategoryAttribute : BaseMeasurementCommonEntity<int>
    {
        public int CategoryId { get; set; }
        public int CompanyId { get; set; }
        public int AttributeId { get; set; }
        public string Value { get; set; }

        public virtual Category Category { get; set; }
        /// <summary>
        /// The qualified name Attributes.Attribute resolves to the Attribute class in the sibling
        /// Models.Attributes namespace.
        /// </summary>
        public virtual Attributes.Attribute Attribute { get; set; }
    }
}
