/*
 * Stamps the order item with the updating employee's name and id, and replaces its client notes
 * only when forceNotes is set, leaving stored notes untouched otherwise.
 */
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Elements {
    internal static class EmployeeUpdateElement {
        public static void Accept(ServiceOrderItem serviceOrderItem, bool forceNotes, string employeeFullName, int employeeId, string clientNotes) {
            serviceOrderItem.UpdatedBy = employeeFullName;
            serviceOrderItem.UpdatedById = employeeId;

            if (forceNotes) {
                serviceOrderItem.ClientNotes = clientNotes;
            }
        }
    }
}
