/*
 * A name-value attribute model. Attribute defines a named attribute, optionally tied to a company
 * id, and AssetAttribute and ProductAttribute attach a string value for it to an asset id or
 * product id.
 */
namespace MeasurementCommon.Domain.Models.Attributes
{

    using System;
    using Sydabex.Core.Entities;

    public class AssetAttribute : BaseMeasurementCommonEntity<int>
    {
        public int AssetId { get; set; }
        public int AttributeId { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Attribute resolves to the class declared in this namespace, which takes precedence over
        /// System.Attribute brought in by using System.
        /// </summary>
        public virtual Attribute Attribute { get; set; }
    }

    public class Attribute : BaseMeasurementCommonEntity<int>
    {
        public int? CompanyId { get; set; }
        public string Name { get; set; }
    }

    public class ProductAttribute : BaseMeasurementCommonEntity<int>
    {
        public int ProductId { get; set; }
        public int AttributeId { get; set; }
        public string Value { get; set; }

        public virtual Attribute Attribute { get; set; }
    }
}
