/*
 * Clears the service level, level code and document fields of an order item and takes its
 * agreement ids and service total from an optional agreement view; with no view, all of them end
 * up null.
 */
using ServiceOrderCommon.Storage.Repositories.Agreements.Views;
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Elements {
    internal static class EmptyLevelUpdateElement {
        public static void Accept(ServiceOrderItem serviceOrderItem, AgreementServiceView? agreementServiceView = null) {
            serviceOrderItem.ServiceAgreementId = agreementServiceView?.ServiceAgreementId;
            serviceOrderItem.ServiceAgreementItemId = agreementServiceView?.ServiceAgreementItemId;
            serviceOrderItem.ServiceLevel = null;
            serviceOrderItem.ServiceLevelCode = null;
            serviceOrderItem.DocumentNumber = null;
            serviceOrderItem.DocumentSection = null;
            serviceOrderItem.ServiceTotal = agreementServiceView?.Price;
            // The total is overridden only when the view exists, it has an agreement price, and
            // HourlyPrice is exactly false.
            serviceOrderItem.OverrideServiceTotal = agreementServiceView != null && agreementServiceView.AgreementPriceExist && agreementServiceView.HourlyPrice is false;
            // Without a view this falls back to false, not null.
            serviceOrderItem.IsServiceAgreementPricing = agreementServiceView?.AgreementPriceExist ?? false;
        }
    }
}
