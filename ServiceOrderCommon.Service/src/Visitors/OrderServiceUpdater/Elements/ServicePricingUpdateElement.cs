/*
 * Sets the item's service pricing id unconditionally, so a null argument clears any pricing the
 * item had.
 */
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Elements
{
    internal static class ServicePricingUpdateElement
    {
        public static void Accept(ServiceOrderItem serviceOrderItem, int? servicePricingId)
        {
            serviceOrderItem.ServicePricingId = servicePricingId;
        }
    }
}
