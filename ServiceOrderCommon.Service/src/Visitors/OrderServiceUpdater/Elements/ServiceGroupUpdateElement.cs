/*
 * Sets the order item's service group id and stores the group's name in its ServiceType field;
 * both are overwritten even when null.
 */
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Elements {
    internal static class ServiceGroupUpdateElement {
        public static void Accept(ServiceOrderItem serviceOrderItem, int? serviceGroupId, string serviceGroupName) {
            serviceOrderItem.ServiceGroupId = serviceGroupId;
            serviceOrderItem.ServiceType = serviceGroupName;
        }
    }
}
