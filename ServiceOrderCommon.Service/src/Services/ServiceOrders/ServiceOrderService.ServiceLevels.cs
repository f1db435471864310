/*
 * Part of the service order service that handles order lookups, audit stamping, additional service
 * and service level assignment on order items. Most lookups pass straight through to the order
 * repository on the shared unit of work. Creating additional service first checks modification
 * rights, then adds one order item per requested asset, saves to get the new item ids, and feeds
 * those ids into the service level update. The service level update loads the affected items,
 * clears and resets their tasks and measurements, rewrites their service segments, updates asset
 * records, then publishes events and recalculates order prices and taxes, in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using MediatR;
using AutoMapper;

using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem;
using ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors;
using ServiceOrderCommon.Service.Communications.Events.OrderItem;
using ServiceOrderCommon.Resources;
using ServiceOrderCommon.Service.Services.ServiceCapabilities.Interfaces;
using ServiceOrderCommon.Service.Context.Interfaces;
using ServiceOrderCommon.Service.Visitors.OrderServiceUpdater;
using ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Views;
using ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors.OrderItem;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Assets.Views;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Views;

using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Lib.Exceptions.Auth;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Authorize.Factories;
using Sydabex.Core.Lib.Authorize.Enums;
using Sydabex.Core.Lib.Authorize.Models;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Service.Descriptors;

namespace ServiceOrderCommon.Service.Services.ServiceOrders
{
    public sealed partial class ServiceOrderService : IServiceOrderService
    {
        #region shared

        public Task<ServiceOrderProcessView> GetServiceOrderProcessViewAsync(int serviceOrderId)
       => _uow.ServiceOrderRepository.GetServiceOrderProcessViewAsync(serviceOrderId);

        public Task<ServiceOrderStatusView> GetServiceOrderStatusViewAsync(int serviceOrderId)
        => _uow.ServiceOrderRepository.GetServiceOrderStatusViewAsync(serviceOrderId);

        /// <summary>
        /// The three-argument overload bounds the due date on both sides; the overload below passes
        /// only a start.
        /// </summary>
        public Task<bool> IsAnyPastDueOrderExistsAsync(int clientVendorId,
                                                       DateTime dueStart,
                                                       DateTime dueEnd)
        => _uow.ServiceOrderRepository.IsAnyPastDueOrderExistsAsync(clientVendorId, dueStart, dueEnd);

        public Task<bool> IsAnyPastDueOrderExistsAsync(int clientVendorId, DateTime dueStart)
        => _uow.ServiceOrderRepository.IsAnyPastDueOrderExistsAsync(clientVendorId, dueStart);

        public Task<bool> HasMasterAgreementAsync(int serviceOrderId)
        => _uow.ServiceOrderRepository.HasMasterAgreementAsync(serviceOrderId);

        public Task<int> GetOrderItemCountAsync(int serviceOrderId)
        => _uow.ServiceOrderRepository.GetOrderItemCountAsync(serviceOrderId);

        public Task<ServiceOrderStatus> GetOrderStatusAsync(int serviceOrderId)
        => _uow.ServiceOrderRepository.GetServiceOrderStatusAsync(serviceOrderId);

        public Task<int?> GetServiceContractIdAsync(int serviceOrderId)
        => _uow.ServiceOrderRepository.GetServiceContractIdAsync(serviceOrderId);

        /// <summary>
        /// Sets the audit stamp from the current order context and then saves through the unit of
        /// work. Any other edits already pending on the same unit of work are saved in that same
        /// CompleteAsync call, which is how UpdateServiceNotesAsync persists its note change.
        /// </summary>
        private async Task UpdateServiceOrderAsync(ServiceOrder serviceOrder)
        {
            serviceOrder.LastUpdatedOn = _orderContext.ClientLocalTime;
            serviceOrder.LastUpdatedBy = _orderContext.Employee.FullName;

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Sets the same audit stamp as UpdateServiceOrderAsync, but looks the order up by id
        /// first.
        /// </summary>
        public async Task UpdateOrderLastUpdatedOnAsync(int serviceOrderId)
        {
            var serviceOrder = await _uow.ServiceOrderRepository.FindAsync(serviceOrderId);

            serviceOrder.LastUpdatedOn = _orderContext.ClientLocalTime;
            serviceOrder.LastUpdatedBy = _orderContext.Employee.FullName;

            await _uow.CompleteAsync();
        }

        public async Task UpdateServiceNotesAsync(int serviceOrderId, string serviceNotes)
        {
            var serviceOrder = await _uow.ServiceOrderRepository.FindAsync(serviceOrderId);
            // An unknown order id is ignored, so callers get no error and nothing is saved.
            if (serviceOrder is null)
            {
                return;
            }

            serviceOrder.ServiceNotes = serviceNotes;

            await UpdateServiceOrderAsync(serviceOrder);
        }

        #endregion shared

        #region additional service

        public async Task CreateAdditionalServiceAsync(AdditionalServiceDescriptor descriptor)
        {
            var serviceOrderInfo = await GetServiceOrderProcessViewAsync(descriptor.ServiceOrderId);

            // The authorization model is mapped from the process view, and the current company
            // must be allowed to modify the order before any items are created.
            var authorize = AuthorizeFulfilmentFactory.Create(_mapper.Map<ServiceOrderAuthorizeModel>(serviceOrderInfo), AuthorizeType.Modification);
            if (!authorize.CanModify(_orderContext.Company.Id))
            {
                throw new SydabexForbiddenException(Message.Common_AuthorizationFailureAjax);
            }

            var assets = await _uow.ServiceOrderItemRepository.GetServiceOrderAssetViewsAsync(descriptor.ServiceOrderItemIds);
            // The request is refused when none of the given item ids resolve to assets, or when
            // any of them belongs to a different order than the descriptor names. This keeps items
            // from being copied across orders.
            if (assets.Empty() || assets.Any(item => item.ServiceOrderId != descriptor.ServiceOrderId))
            {
                throw new SydabexForbiddenException(Message.Common_AuthorizationFailureAjax);
            }

            // add order items
            var addedItems = new List<ServiceOrderItem>();

            // New items are numbered on from the highest existing number. For example, with a
            // maximum of 7 and three assets, the new items get 8, 9 and 10.
            var itemNumber = await _uow.ServiceOrderRepository.GetMaxOrderItemNumberAsync(serviceOrderInfo.ServiceOrderId);
            foreach (var asset in assets)
            {
                itemNumber++;
                // An asset that comes from an original order item becomes a subcontractor item
                // that points back to that item and its asset service record. All other assets go
                // through AddAssetToServiceOrder.
                var newOrderItem = asset.OriginalOrderItemId != null
                    ? AddAssetToSubcontractorServiceOrder(serviceOrderInfo, itemNumber, asset.AssetServiceRecordId, asset.OriginalOrderItemId.Value)
                    : AddAssetToServiceOrder(serviceOrderInfo, asset, null, itemNumber);

                addedItems.Add(newOrderItem);
            }

            // The save must come before reading item.Id below, so that the ids passed to the
            // service level update and the event refer to stored items.
            await _uow.CompleteAsync();

            var orderItemIds = addedItems.Select(item => item.Id).ToArray();
            var updateDescriptor = new UpdateServiceLevelDescriptor
            {
                ServiceOrderItemIds = orderItemIds,
                ServiceGroupId = descriptor.ServiceGroupId,
                ServiceLevelId = descriptor.ServiceLevelId,
                ServiceOptionIds = descriptor.ServiceOptionIds,
                AsFoundStandardGroupId = descriptor.AsFoundStandardGroupId,
                AsLeftStandardGroupId = descriptor.AsLeftStandardGroupId,
                ClientNotes = descriptor.ClientNotes,
                ApplyToAllUnassigned = false,  // new items, not relevant
                ForceNotes = true
            };
            // The level, options, standards and notes are applied through the same path as a
            // manual level change. ForceNotes is set so the client notes are applied to the new
            // items.
            await UpdateServiceLevelAsync(updateDescriptor);

            // trigger additional service created event
            await _mediator.Publish(new AdditionalServiceCreatedEvent(
                orderItemIds,
                descriptor.ServiceGroupId,
                descriptor.ServiceLevelId,
                descriptor.ServiceOptionIds,
                descriptor.AsFoundStandardGroupId,
                descriptor.AsLeftStandardGroupId,
                descriptor.ClientNotes
            ));
        }

        #endregion additional service

        #region service level

        /// <summary>
        /// Decides whether a level fits the item's product. A level with no category restrictions
        /// is always allowed. A product with no category is refused. A product under root category
        /// 1100 is allowed. Otherwise the level must list the product's exact category.
        /// </summary>
        public async Task<bool> CanUpdateServiceLevelAsync(int serviceOrderItemId, int serviceLevelId)
        {
            var serviceOrderInfo = await _orderItemService.GetServiceOrderStatusViewAsync(serviceOrderItemId);

            var productId = await _uow.ServiceOrderItemRepository.GetProductIdAsync(serviceOrderItemId);
            // Only the first category returned for the product is used in the checks below.
            var categories = await _uow.CategoryRepository.GetProductCategoryViewsAsync([productId]);

            var categoryViews = await _serviceTypeService.GetServiceLevelCategoryViewsAsync(serviceOrderInfo.VendorCompanyId, [serviceLevelId]);
            if (categoryViews.Empty())
            {
                return true; // category free types
            }

            var category = categories.FirstOrDefault();
            if (category is null)
            {
                return false;
            }

            if (category.RootCategoryId == 1100)
            {
                return true; // tools
            }

            var any = categoryViews.Any(item => item.ServiceLevelId == serviceLevelId && item.CategoryId == category.CategoryId);
            return any;
        }

        /// <summary>
        /// Only adds the new item to the repository and does not save it.
        /// CreateAdditionalServiceAsync saves all the new items together. Totals start at zero and
        /// both statuses start as Unknown.
        /// </summary>
        private ServiceOrderItem AddAssetToSubcontractorServiceOrder(ServiceOrderProcessView serviceOrderInfo, int itemNumber, int originalAssetServiceRecordId, int originalOrderItemId)
        {
            var orderItem = new ServiceOrderItem
            {
                ServiceOrderId = serviceOrderInfo.ServiceOrderId,
                OrderItemNumber = itemNumber,
                AssetServiceRecordId = originalAssetServiceRecordId,
                OriginalOrderItemId = originalOrderItemId,
                ResultStatus = ServiceResultStatus.Unknown,
                WorkStatus = WorkStatus.Unknown,
                PartsTotal = 0m,
                PartsTotalBeforeDiscount = 0m,
                RepairsTotal = 0m,
                UpdatedBy = _orderContext.Employee.AliasFullName,
                UpdatedById = _orderContext.Employee.Id,
                CreatedOn = _orderContext.ClientLocalTime,
                CreatedById = _orderContext.Employee.Id,
            };

            _uow.ServiceOrderItemRepository.Add(orderItem);

            return orderItem;
        }

        public async Task UpdateServiceLevelAsync(UpdateServiceLevelDescriptor descriptor)
        {
            // An empty selection returns before any lookups or side effects.
            if (!descriptor.ServiceOrderItemIds.Any())
            {
                return;
            }

            // A null option list is replaced with an empty one, so the mapper and the segment
            // factory below always receive a list.
            descriptor.ServiceOptionIds ??= [];

            var currentCompanyId = _orderContext.Company.Id;
            // The order and its client and vendor companies are taken from the first item id, and
            // later item queries are scoped to that order id.
            var serviceOrderStatusView = await _orderItemService.GetServiceOrderStatusViewAsync(descriptor.ServiceOrderItemIds.First());

            // A level id of null or 0 means the level is being cleared. In that case
            // serviceLevelInfo stays null, and every later branch takes its "no level" path.
            var serviceLevelInfo = descriptor.ServiceLevelId is not (null or 0)
                ? await _uow.ServiceLevelRepository.GetServiceLevelInfoViewAsync(descriptor.ServiceLevelId.Value)
                : null;

            List<ServiceOrderItem> serviceOrderItems;
            if (serviceLevelInfo is null)
            {
                serviceOrderItems = await _uow.ServiceOrderItemRepository.GetServiceOrderItemsAsync(serviceOrderStatusView.ServiceOrderId, descriptor.ServiceOrderItemIds);
            }
            else
            {
                // ApplyToAllUnassigned is only honoured when a real level is being assigned. It
                // widens the selection to the order's items that have no level yet.
                serviceOrderItems = descriptor.ApplyToAllUnassigned
                                                    ? await _uow.ServiceOrderItemRepository.GetSelectedItemsAndItemsWithUnassignedLevelAsync(serviceOrderStatusView.ServiceOrderId, descriptor.ServiceOrderItemIds)
                                                    : await _uow.ServiceOrderItemRepository.GetServiceOrderItemsAsync(serviceOrderStatusView.ServiceOrderId, descriptor.ServiceOrderItemIds);
            }

            // Because && binds tighter than ||, this returns when no items were found, or when the
            // current company is neither the order's client nor its vendor. The return happens
            // before anything is changed.
            if (serviceOrderItems.Empty() || serviceOrderStatusView.ClientCompanyId != currentCompanyId && serviceOrderStatusView.VendorCompanyId != currentCompanyId)
            {
                return;
            }

            var serviceOrderItemIds = serviceOrderItems.Select(item => item.Id).ToArray();
            // Empty tasks are cleared on the resolved item ids, which can include the widened
            // unassigned items as well as the requested ones.
            await ClearEmptyServiceOrderItemTasksAsync(serviceOrderItemIds);

            // Measurements are only removed once the order is past the new state. Clearing the
            // level removes all of them. Assigning a level removes only those not yet serviced.
            if (!ServiceOrderUtil.IsOrderNew(serviceOrderStatusView.OrderStatus))
            {
                if (serviceLevelInfo is null)
                {
                    await _measurementInitService.DeleteMeasurementsAndRelatedAsync(serviceOrderItemIds);
                }
                else
                {
                    await _measurementInitService.DeleteNotServicedMeasurementsAndRelatedAsync(serviceOrderItemIds);
                }
            }

            var serviceLevelIds = descriptor.ServiceLevelId is not null ? [(int)descriptor.ServiceLevelId] : Array.Empty<int>();
            // The group name comes from the level when one is assigned. Without a level it is
            // looked up from the group id, and with neither it is empty.
            var serviceGroupName = serviceLevelInfo is null
                                            ? (descriptor.ServiceGroupId is null
                                                    ? string.Empty
                                                    : await _uow.ServiceGroupRepository.GetServiceGroupNameAsync(descriptor.ServiceGroupId.Value))
                                            : serviceLevelInfo.ServiceGroupName;

            // The segment factory is handed in as a delegate, so the level, options and notes
            // captured by the local function below are applied inside this update.
            var serviceUpdateModel = await UpdateServiceOrderItemsAsync(new OrderItemsUpdateDescriptor
            {
                ServiceLevelIds = serviceLevelIds,
                ServiceOrderItemIds = serviceOrderItemIds,
                ServiceOrderInfo = serviceOrderStatusView,
                ServicePricingId = descriptor.ServicePricingId,
                SegmentUpdateModelCreator = CreateSegmentUpdateModel
            });

            var applyTheLevelDescriptor = _mapper.Map<ApplyServiceLevelDescriptor>(descriptor);
            await _measurementInitService.ApplyChangesToMeasurementSetAndRelatedAsync(applyTheLevelDescriptor);

            // Subcontractor items, which carry an original order item id, are left out, so only
            // the order's own asset service records have their level refreshed.
            var assetServiceRecordIds = serviceOrderItems
                                                .Where(item => item.OriginalOrderItemId is null)
                                                .Select(item => item.AssetServiceRecordId)
                                                .ToArray();

            await _orderItemService.UpdateAssetServiceLevelAsync(assetServiceRecordIds);

            // The level-updated event and the tool record update run only for orders past the new
            // state that received an actual level, not for a cleared level.
            if (!serviceUpdateModel.IsOrderNew && serviceLevelInfo is not null)
            {
                await _mediator.Publish(new OrderItemServiceLevelUpdatedEvent(serviceOrderStatusView.ServiceOrderId, serviceOrderItemIds));
                await _orderItemService.TrySetToolServiceRecordsAsync(assetServiceRecordIds);
            }

            var orderItemIds = serviceOrderItems.Select(item => item.Id).ToArray();

            // Item results are updated first, then price listeners are notified, and the order
            // totals and taxes are recalculated last.
            await _orderItemService.UpdateServiceOrderItemResultsAsync(orderItemIds);
            await _mediator.Publish(new OrderItemPriceChangedEvent(orderItemIds));
            await RecalculateOrderPricesAndTaxesAsync(serviceOrderStatusView.ServiceOrderId);

            #region local function

            // Builds the segment update for one asset and product. When the level is cleared, the
            // level fields become null, vendor-selectable specifications fall back to false, and
            // the group and option values still come from the descriptor.
            ServiceSegmentUpdateView CreateSegmentUpdateModel(AsrItemView view)
            {
                return ServiceSegmentUpdateView.Create(view.AssetId,
                                                       view.ProductId,
                                                       serviceLevelInfo?.ServiceLevelId,
                                                       serviceLevelInfo?.AllowVendorSelectSpecifications ?? false,
                                                       serviceLevelInfo?.ServiceLevelName,
                                                       serviceLevelInfo?.ServiceLevelCode,
                                                       serviceLevelInfo?.DocumentNumber,
                                                       serviceLevelInfo?.DocumentSection,
                                                       descriptor.ServiceOptionIds,
                                                       descriptor.ServiceGroupId,
                                                       serviceGroupName,
                                                       descriptor.AsFoundStandardGroupId,
                                                       descriptor.AsLeftStandardGroupId,
                                                       descriptor.ClientNotes,
                                                       descriptor.ForceNotes,
                                                       descriptor.ServicePricingId);
            }

            #endregion local function
        }

        #endregion service level
    }
}
