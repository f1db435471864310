using System.Collections.Generic;

namespace Sydabex.Core.Lib.Models.ServiceTaskPrices
{
    /// <summary>
    /// A service task price that depends on an attribute, with the price set for each value of
    /// that attribute.
    /// </summary>
    public class ServiceTaskPriceAttributesView
    {
        public int ServiceTaskPriceId { get; set; }
        public string ServiceTaskPriceAttributeName { get; set; }
        public List<AttributePriceView> Attributes { get; set; }

        /// <summary>
        /// The price for one attribute value; null when no price is set.
        /// </summary>
        public class AttributePriceView
        {
            public string AttributeValue { get; set; }
            public decimal? Price { get; set; }
        }
    }
}
