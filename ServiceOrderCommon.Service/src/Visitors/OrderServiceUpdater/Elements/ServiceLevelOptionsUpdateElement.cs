/*
 * Builds or refreshes the task rows of one service order item, one per service task. For each task
 * it picks a base price from, in order of preference, an agreement price, a service tag price, or
 * a match among the model's task pricing rows. Channel and attribute pricing then adjust that
 * price, and the result is split into a price, an hourly flag and a service charge. Tasks with no
 * stored counterpart are appended to newServiceOrderItemTasks. Matched tasks are updated in place.
 */
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Views;
using ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Views;
using Sydabex.Core.Shared.Models.Catalog;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Models.OrderItems;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.ServiceTasks;
using Sydabex.Core.Lib.Models.ServiceTaskPrices;
using Sydabex.Core.Lib.Utils;

namespace ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Elements {
    internal static class ServiceLevelOptionsUpdateElement {
        /// <summary>
        /// The pricing fallback tolerates a null serviceSegmentUpdateView because it reads that
        /// view's ServicePricingId only through null-conditionals.
        /// </summary>
        public static void Accept(
            ServiceUpdateModel serviceUpdateModel,
            ServiceOrderItem serviceOrderItem,
            List<ServiceOrderItemTask> newServiceOrderItemTasks,
            List<ServiceOrderItemField> newServiceOrderItemFields,
            List<ServiceTaskInfoView> itemServiceTasks,
            ProductCategoryView productCategoryView,
            IReadOnlyCollection<OrderItemPricingView> orderItemPricingViews,
            ServiceSegmentUpdateView serviceSegmentUpdateView) {
            var orderItemChannelsView = serviceUpdateModel.GetOrderItemChannelsView(serviceOrderItem.Id);
            // Only the first pricing row for this item is used; if there is none, every pricing
            // lookup below takes its null branch.
            var orderItemPricingView = orderItemPricingViews.FirstOrDefault(item => item.ServiceOrderItemId == serviceOrderItem.Id);

            foreach (var serviceTask in itemServiceTasks) {
                // Stored tasks are matched by service option. A task with no option id is never
                // matched, so it always yields a new row.
                var existingServiceOrderItemTask = serviceTask.ServiceOptionId is null ? null : serviceUpdateModel.GetExistingServiceOrderItemTask(serviceOrderItem.Id, serviceTask.ServiceOptionId);

                // This is rewritten with the same value on every pass, so an empty task list
                // leaves ServicePricingId unchanged.
                serviceOrderItem.ServicePricingId = orderItemPricingView?.ServicePricingId;
                decimal? price = default;
                var isHourly = default(bool?);
                var servicePricingId = default(int?);
                var isHourlyPricingEnabled = default(bool?);

                // Agreement pricing wins. Included tasks take the agreement price and hourly flag,
                // while any other availability is priced at zero with no hourly flag. No pricing
                // row id is kept, so the attribute step gets a null id.
                if (orderItemPricingView?.AgreementPriceExist ?? false) {
                    price = serviceTask.ServiceTaskAvailability switch {
                        ServiceTaskAvailability.Included => orderItemPricingView?.Price,
                        _ => 0
                    };
                    isHourly = serviceTask.ServiceTaskAvailability switch {
                        ServiceTaskAvailability.Included => orderItemPricingView?.HourlyPrice,
                        _ => null
                    };

                    serviceOrderItem.IsServiceAgreementPricing = true;
                    serviceOrderItem.SelectedServicePricingId = null;
                }
                else {
                    // The selected pricing id is kept only when the view reports a selection; a
                    // missing view or a false PricingSelected clears it.
                    serviceOrderItem.SelectedServicePricingId = orderItemPricingView?.PricingSelected ?? false ? orderItemPricingView?.SelectedServicePricingId : null;

                    var serviceTaskPriceServiceTagView = serviceUpdateModel
                        .GetServiceTaskPriceServiceTagView(serviceOrderItem.Id, serviceSegmentUpdateView, orderItemPricingView);

                    // A tag price is used only when both the tag view and its price exist; as on
                    // the agreement path, non-included tasks get zero.
                    if (serviceTaskPriceServiceTagView != null && serviceTaskPriceServiceTagView.ServiceTaskPrice is not null) {
                        price = serviceTask.ServiceTaskAvailability switch {
                            ServiceTaskAvailability.Included => serviceTaskPriceServiceTagView.ServiceTaskPrice,
                            _ => 0
                        };
                        isHourly = serviceTask.ServiceTaskAvailability switch {
                            ServiceTaskAvailability.Included => serviceTaskPriceServiceTagView.IsHourly,
                            _ => null
                        };
                        servicePricingId = serviceTaskPriceServiceTagView.ServiceTaskPriceId;
                    }
                    else {
                        // Rows matching the segment's pricing id sort first, since true orders
                        // above false. The filter keeps those rows plus rows matching the item's
                        // pricing id, or every row when the item has none. For example, with
                        // segment id 5 and item id 7, rows with 5 come before rows with 7, and all
                        // other rows are dropped.
                        var serviceTaskPricingView = serviceUpdateModel.ServiceTaskPricingViews
                            .OrderByDescending(item => serviceSegmentUpdateView?.ServicePricingId is not null && item.ServicePricingId == serviceSegmentUpdateView.ServicePricingId)
                            .Where(item => (serviceSegmentUpdateView?.ServicePricingId is not null && item.ServicePricingId == serviceSegmentUpdateView.ServicePricingId) || orderItemPricingView?.ServicePricingId is null || item.ServicePricingId == orderItemPricingView.ServicePricingId)
                            .ToList()
                            .FindPriceInGroup(
                                serviceTask.ServiceTaskId,
                                serviceTask.ServiceTaskAvailability == ServiceTaskAvailability.Included,
                                serviceTask.PriceByCategory,
                                productCategoryView.CategoryId,
                                productCategoryView.ParentCategoryId);

                        if (serviceTaskPricingView != null) {
                            // Agreement pricing is flagged only when the found row has the
                            // agreement's pricing id.
                            serviceOrderItem.IsServiceAgreementPricing = orderItemPricingView?.AgreementServicePricingId == serviceTaskPricingView.ServicePricingId;
                            // Unlike the other paths, non-included tasks keep the row's own price
                            // here, and included tasks prefer the item's price over the row's.
                            price = serviceTaskPricingView.Availability switch {
                                ServiceTaskAvailability.Included => orderItemPricingView?.Price ?? serviceTaskPricingView.Price,
                                _ => serviceTaskPricingView?.Price
                            };
                            isHourly = serviceTaskPricingView.Availability switch {
                                ServiceTaskAvailability.Included => orderItemPricingView?.HourlyPrice,
                                _ => null
                            };
                        }

                        // When no row is found, both of these stay null and the price enters the
                        // channel and attribute step as null.
                        isHourlyPricingEnabled = serviceTaskPricingView?.IsHourlyPricingEnabled();
                        servicePricingId = serviceTaskPricingView?.ServiceTaskPriceId;
                    }
                }

                var orderItemAttributesViews = serviceUpdateModel.GetOrderItemAttributesViews(serviceOrderItem.Id);
                // The attribute model is keyed by the pricing row id chosen above.
                var attributePricingModel = AttributePricingModel.CreateAttributePricingModel(
                    serviceUpdateModel.ServiceTaskPriceAttributesViews,
                    orderItemAttributesViews,
                    servicePricingId);
                
                // The price is adjusted in place by channel and attribute after the base price is
                // settled and before the split below.
                orderItemChannelsView.CalculateTaskPrice(attributePricingModel, serviceTask.PriceByChannel, serviceTask.PriceByAttribute, ref price);

                // The hourly flag falls back from the chosen price's flag, to the row's hourly
                // setting, to false.
                serviceTask.ServiceTaskAvailability.GetPrice(price, isHourly ?? isHourlyPricingEnabled ?? false, out var newPrice, out var newIsHourly, out var newServiceCharge);
                // Included tasks are named after the service level and others after their option;
                // only text box tasks keep a text value.
                var taskName = serviceTask.ServiceTaskAvailability == ServiceTaskAvailability.Included ? serviceTask.ServiceLevelName : serviceTask.ServiceOptionName;
                var textValue = serviceTask.ServiceTaskAvailability == ServiceTaskAvailability.TextBox ? serviceTask.ServiceTaskTextValue : null;

                // A new task gets its fields through AcceptToNewTask, and continue skips the
                // in-place update.
                if (existingServiceOrderItemTask is null) {
                    var serviceOrderItemTask = new ServiceOrderItemTask {
                        ServiceOrderItemId = serviceOrderItem.Id,
                        ServiceTaskId = serviceTask.ServiceTaskId,
                        TextValue = textValue,
                        DisplayOrder = serviceTask.DisplayOrder,
                        ChecklistPassFail = serviceTask.ChecklistPassFail,
                        TaskName = taskName,
                        Availability = serviceTask.ServiceTaskAvailability,
                        HideFromChecklist = serviceTask.HideFromChecklist,
                        UpdatedBy = serviceUpdateModel.Employee.AliasFullName,
                        Price = newPrice,
                        ServiceCharge = newServiceCharge,
                        IsHourly = newIsHourly,
                        ServiceTaskDescription = serviceTask.TaskDescription,
                        ServiceLevelDescription = serviceTask.LevelDescription
                    };
                    
                    newServiceOrderItemTasks.Add(serviceOrderItemTask);

                    ServiceOrderItemFieldUpdateElement.AcceptToNewTask(serviceOrderItemTask, newServiceOrderItemFields);
                    continue;
                }

                // An existing task is overwritten with the same values a new task would get, but
                // its ServiceOrderItemId is not reassigned.
                existingServiceOrderItemTask.ServiceTaskId = serviceTask.ServiceTaskId;
                existingServiceOrderItemTask.Availability = serviceTask.ServiceTaskAvailability;
                existingServiceOrderItemTask.TextValue = textValue;
                existingServiceOrderItemTask.DisplayOrder = serviceTask.DisplayOrder;
                existingServiceOrderItemTask.ChecklistPassFail = serviceTask.ChecklistPassFail;
                existingServiceOrderItemTask.TaskName = taskName;
                existingServiceOrderItemTask.Availability = serviceTask.ServiceTaskAvailability;
                existingServiceOrderItemTask.HideFromChecklist = serviceTask.HideFromChecklist;
                existingServiceOrderItemTask.ServiceTaskDescription = serviceTask.TaskDescription;
                existingServiceOrderItemTask.ServiceLevelDescription = serviceTask.LevelDescription;
                existingServiceOrderItemTask.UpdatedBy = serviceUpdateModel.Employee.AliasFullName;
                existingServiceOrderItemTask.Price = newPrice;
                existingServiceOrderItemTask.ServiceCharge = newServiceCharge;
                existingServiceOrderItemTask.IsHourly = newIsHourly;

                ServiceOrderItemFieldUpdateElement.AcceptToExistingTask(serviceUpdateModel, existingServiceOrderItemTask, newServiceOrderItemFields);
            }
        }
    }
}
