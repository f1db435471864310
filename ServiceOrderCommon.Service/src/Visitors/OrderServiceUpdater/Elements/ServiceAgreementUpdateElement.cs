/*
 * Copies the agreement id and agreement item id onto the order item independently, skipping any
 * null argument, so a null never clears an id already stored.
 */
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Elements {
    internal static class ServiceAgreementUpdateElement {
        public static void Accept(ServiceOrderItem serviceOrderItem, int? serviceAgreementId, int? serviceAgreementItemId) {
            if (serviceAgreementId != null) {
                serviceOrderItem.ServiceAgreementId = serviceAgreementId;
            }

            if (serviceAgreementItemId != null) {
                serviceOrderItem.ServiceAgreementItemId = serviceAgreementItemId;
            }
        }
    }
}
