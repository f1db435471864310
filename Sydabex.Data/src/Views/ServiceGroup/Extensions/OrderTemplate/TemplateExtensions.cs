/*
 * Converts service group part prices into order item parts by handing each one to
 * CreateServiceOrderPart with the same order id, optional item id and parts discount.
 */
using Sydabex.Data.Views.ServiceGroupPart;
using Sydabex.Entities.Orders;
using System.Collections.Generic;
using System.Linq;

namespace Sydabex.Data.Views.ServiceGroup.Extensions.OrderTemplate
{
    public static class TemplateExtensions
    {
        public static List<ServiceOrderItemPart> ToServiceOrderItemParts(
            this IEnumerable<ServiceGroupPartPriceView> source,
            int orderId,
            int? orderItemId,
            decimal? partsDiscount)
        {
            // Builds the list eagerly, one part per input in input order; an empty input gives an
            // empty list.
            return source.Select(item =>
                item.ToServiceOrderItemPart(orderId, orderItemId, partsDiscount)).ToList();
        }

        public static ServiceOrderItemPart ToServiceOrderItemPart(
            this ServiceGroupPartPriceView item,
            int orderId,
            int? orderItemId,
            decimal? partsDiscount)
        {
            return item.CreateServiceOrderPart(orderId, orderItemId, partsDiscount);
        }
    }
}
