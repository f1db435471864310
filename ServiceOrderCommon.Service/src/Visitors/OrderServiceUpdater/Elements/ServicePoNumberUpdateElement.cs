/*
 * Copies a purchase order number onto a service order item, but only when the number is not null,
 * empty or whitespace. Otherwise the item's current number is kept.
 */
using Sydabex.Core.Lib.Extensions;
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Elements
{
    internal static class ServicePoNumberUpdateElement
    {
        public static void Accept(ServiceOrderItem serviceOrderItem, string poNumber)
        {
            if (poNumber.IsNotNullOrWhiteSpace())
                serviceOrderItem.PONumber = poNumber;
        }
    }
}
