/*
 * When the checklist is disabled, clears both the as-found and as-left check results; otherwise it
 * keeps any stored result and fills a missing one with the enum's default value.
 */
using Sydabex.Core.Lib.Enums;
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Elements {
    internal static class ChecklistUpdateElement {
        public static void Accept(ServiceOrderItem serviceOrderItem, bool isChecklistDisabled) {
            serviceOrderItem.AsFoundCheck = isChecklistDisabled ? null : serviceOrderItem.AsFoundCheck ?? default(ChecklistResultStatus);
            serviceOrderItem.AsLeftCheck = isChecklistDisabled ? null : serviceOrderItem.AsLeftCheck ?? default(ChecklistResultStatus);
        }
    }
}
