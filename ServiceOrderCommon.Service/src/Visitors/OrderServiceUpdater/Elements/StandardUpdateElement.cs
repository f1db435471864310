/*
 * Assigns the as-found and as-left standard group ids to a service order item. When vendors may
 * not select specifications, both ids are cleared.
 */
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Elements
{
    internal static class StandardUpdateElement
    {
        public static void Accept(ServiceOrderItem serviceOrderItem, bool allowVendorSelectSpecifications,
            int? asFoundStandardGroupId, int? asLeftStandardGroupId)
        {
            // With allowVendorSelectSpecifications false, both ids become null whatever values
            // were passed.
            serviceOrderItem.AsFoundStandardGroupId = !allowVendorSelectSpecifications ? null : asFoundStandardGroupId;
            serviceOrderItem.AsLeftStandardGroupId = !allowVendorSelectSpecifications ? null : asLeftStandardGroupId;
        }
    }
}
