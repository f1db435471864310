using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Models.OrderItems;

namespace Sydabex.Core.Lib.Models.ServiceTaskPrices
{
    /// <summary>
    /// The attribute price of one service task price for an order item: the price set for the
    /// value that the item has for the price's attribute. Price is null when the task price is
    /// not by attribute, the item has no value for it, or no price is set for that value.
    /// </summary>
    public class AttributePricingModel
    {
        public decimal? Price { get; private set; }

        public static AttributePricingModel CreateAttributePricingModel(
            List<ServiceTaskPriceAttributesView> serviceTaskPriceAttributesViews,
            List<OrderItemAttributesView> orderItemAttributesViews,
            int? serviceTaskPriceId)
        {
            var priceAttributesView = serviceTaskPriceAttributesViews?.FirstOrDefault(item => item.ServiceTaskPriceId == serviceTaskPriceId);
            var orderItemAttributesView = priceAttributesView == null
                ? null
                : orderItemAttributesViews?.FirstOrDefault(item => item.AttributeName == priceAttributesView.ServiceTaskPriceAttributeName);

            return new AttributePricingModel
            {
                Price = orderItemAttributesView == null
                    ? null
                    : priceAttributesView.Attributes?.FirstOrDefault(item => item.AttributeValue == orderItemAttributesView.AttributeValue)?.Price
            };
        }
    }
}
