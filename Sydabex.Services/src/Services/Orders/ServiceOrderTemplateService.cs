/*
 * Applies a service-group template to an order on two levels. The item level covers charges and
 * parts for each order item. The master level covers the order's tasks, order-wide charges and
 * parts, work location and shipping option. ApplyTemplateAsync runs the item pass before the
 * master pass, and only when the order has items. Each pass asks the service-group service whether
 * the group may be applied in that role and returns quietly if not. Each pass stages its removals
 * and additions, saves once with CompleteAsync and then publishes a PartRepairChangedEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Events;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Exceptions.Database;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models;
using Sydabex.Data.Persistence.Uow;

using Sydabex.Data.Views.ServiceGroup.Extensions.OrderTemplate;
using Sydabex.Data.Views.ServiceGroups;
using Sydabex.Entities.Orders;

using Sydabex.Localization.Properties;

using Sydabex.Services.Events.OrderItemParts;
using Sydabex.Services.Services.Levels.Interfaces;
using Sydabex.Services.Services.Levels.Interfaces.Interfaces;
using Sydabex.Services.Services.Orders.Interfaces;


namespace Sydabex.Services.Services.Orders
{
    internal sealed class ServiceOrderTemplateService : IServiceOrderTemplateService
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly IServiceGroupPartService _serviceGroupPartService;
        private readonly IServiceGroupService _serviceGroupService;
        private readonly IUnitOfWork _uow;

        public ServiceOrderTemplateService(IUnitOfWork uow,
            IEventPublisher eventPublisher,
            IServiceGroupService serviceGroupService,
            IServiceGroupPartService serviceGroupPartService)
        {
            _uow = uow;
            _eventPublisher = eventPublisher;
            _serviceGroupService = serviceGroupService;
            _serviceGroupPartService = serviceGroupPartService;
        }

        public async Task ApplyTemplateAsync(int orderId, int? groupId, DateTime clientLocalTime)
        {
            // An order id of 0, or an order with no items, ends the call without applying either
            // level, so the master pass also depends on the order having items.
            if (orderId == 0)
            {
                return;
            }

            int[] orderItemIds = await _uow.ServiceOrderItemRepository.GetServiceOrderItemIdsAsync(orderId);

            if (!orderItemIds.Any())
            {
                return;
            }

            await ApplyTemplateToItemsAsync(orderId, orderItemIds, groupId, clientLocalTime);
            await ApplyMasterTemplateToOrderAsync(orderId, groupId, clientLocalTime);
        }

        public async Task ApplyTemplateToItemsAsync(int orderId, int[] orderItemIds, int? groupId, DateTime clientLocalTime)
        {
            // A null group or an empty item list is a quiet no-op. Once the group is accepted,
            // items or a template that cannot be found raise SydabexNotFoundException.
            if (!groupId.HasValue || orderItemIds.Empty())
            {
                return;
            }

            int vendorCompanyId = await _uow.ClientVendorRepository.GetVendorCompanyIdByServiceOrderAsync(orderId);

            bool isApplyAsServiceTemplate = await _serviceGroupService.IsApplyAsServiceTemplateAsync(groupId, orderId, vendorCompanyId);

            if (!isApplyAsServiceTemplate)
            {
                return;
            }

            // Items are loaded with their parts because the loop below reads ServiceOrderItemParts
            // to decide what to remove.
            List<ServiceOrderItem> items = await _uow.ServiceOrderItemRepository.GetWithServiceOrderItemPartsAsync(orderItemIds);

            if (items.Empty())
            {
                throw new SydabexNotFoundException(Resources.ServiceOrderItems_WasNotFound);
            }

            if (await _uow.ServiceGroupRepository.GetServiceOrderItemTemplateViewAsync(groupId.Value) == null)
            {
                throw new SydabexNotFoundException(string.Format(Resources.NotFoundException,
                                                                Resources.ServiceItemTemplate));
            }

            List<Data.Views.ServiceGroupCharge.ServiceGroupChargeFullView> groupCharges = await
                _serviceGroupService.GetServiceGroupChargeFullViewAsync(orderId, groupId.GetValueOrDefault(),
                                                                        clientLocalTime);

            decimal? partsDiscount = await _uow.ServiceOrderRepository.GetPartsDiscountAsync(orderId);

            // Only part prices flagged IsItemCharge belong to the item pass; the master pass takes
            // the others.
            var partPriceViews = (await _serviceGroupPartService.GetServiceGroupPartPriceViewsAsync(groupId.Value, vendorCompanyId)).Where(item => item.IsItemCharge).ToList();

            var orderItemPartsToReplace = new List<ServiceOrderItemPart>();
            var orderItemPartsToRemove = new List<ServiceOrderItemPart>();

            foreach (ServiceOrderItem item in items)
            {
                // Only parts with no CreatedById are removed from each item. Parts that carry a
                // CreatedById stay, and the template's charges and parts are added beside them.
                List<ServiceOrderItemPart> orderItemPartsWithPersonalCharges =
                    item.ServiceOrderItemParts.Where(part => !part.CreatedById.HasValue).ToList();

                orderItemPartsToRemove.AddRange(orderItemPartsWithPersonalCharges);

                // Every item receives the full set of group charges and item-charge parts, so
                // three items and two charges yield six charge parts. The parts discount is passed
                // only to the part-price conversion.
                List<ServiceOrderItemPart> orderItemParts =
                    groupCharges.ToServiceOrderItemParts(orderId, item.Id);

                orderItemPartsToReplace.AddRange(orderItemParts);

                IEnumerable<ServiceOrderItemPart> partOrderItemParts =
                    partPriceViews.ToServiceOrderItemParts(orderId, item.Id, partsDiscount);

                orderItemPartsToReplace.AddRange(partOrderItemParts);
            }

            _uow.ServiceOrderItemPartRepository.RemoveRange(orderItemPartsToRemove);

            _uow.ServiceOrderItemPartRepository.AddRange(orderItemPartsToReplace, false);

            await _uow.CompleteAsync();

            // The event receives the ids of the items actually loaded, cast to nullable ints,
            // which may be fewer than the ids requested.
            var itemIds = items.Select(item => (int?) item.Id).ToArray();

            await _eventPublisher.PublishAsync(new PartRepairChangedEvent(itemIds, orderId));
        }

        public async Task ApplyMasterTemplateToOrderAsync(int orderId, int? groupId, DateTime clientLocalTime)
        {
            if (!groupId.HasValue)
            {
                return;
            }

            int vendorCompanyId = await _uow.ClientVendorRepository.GetVendorCompanyIdByServiceOrderAsync(orderId);

            TemplateAccessibilityView accessibilityView = await _serviceGroupService
                .GetTemplateAccessibilityAsync(groupId, orderId, vendorCompanyId);

            // A missing accessibility view is treated like a refusal, and the master pass is
            // skipped without error.
            if (accessibilityView == null || accessibilityView.CannotApplyAsMasterTemplate)
            {
                return;
            }

            ServiceOrder order = await _uow.ServiceOrderRepository.FindAsync(orderId);

            if (order == null)
            {
                throw new SydabexNotFoundException(Resources.ServiceOrder_WasNotFound);
            }

            Data.Views.ServiceOrderTemplate.ServiceOrderWithinTemplateView templateView =
                await _uow.ServiceGroupRepository.GetServiceOrderWithinTemplateViewAsync(groupId.Value);

            // Tasks are reconciled against the template's requests. The helpers pick which
            // existing order tasks to delete and build the new tasks, and both are staged before
            // the parts are touched.
            IEnumerable<ServiceOrderTask> tasksToDelete =
                templateView.ServiceGroupRequests.GetTasksToDelete(order.ServiceOrderTasks);
            IEnumerable<ServiceOrderTask> tasks = templateView.ServiceGroupRequests.ToServiceOrderTasks(orderId);

            _uow.ServiceOrderTaskRepository.RemoveRange(tasksToDelete);
            _uow.ServiceOrderTaskRepository.AddRange(tasks, false);

            // Existing parts are loaded once and shared by both upserts and the final removal, so
            // each existing part is judged against charges and part prices together.
            var existingOrderItemParts = await _uow.ServiceOrderItemPartRepository.GetByOrderIdAsync(orderId);

            List<Data.Views.ServiceGroupCharge.ServiceGroupChargeFullView> serviceGroupCharges =
                await _serviceGroupService.GetServiceGroupChargeFullViewAsync(orderId, groupId.Value,
                                                                              clientLocalTime, true);

            // The context supplies the employee id, the employee name and the client local time
            // stamped onto every new part below.
            var _sydabexContext = DependencyResolver.Resolve<ISydabexContext>();

            UpsertResult<ServiceOrderItemPart> orderItemPartChargeResult = serviceGroupCharges.UpsertOrderParts(existingOrderItemParts, orderId);

            // Only parts the upsert reports as new are stamped and added; modified ones are
            // existing parts and are not added again.
            foreach (var orderItemPart in orderItemPartChargeResult.New)
            {
                orderItemPart.CreatedById = _sydabexContext.EmployeeId;
                orderItemPart.CreatedBy = _sydabexContext.EmployeeAliasFullName;
                orderItemPart.ChargeDate = _sydabexContext.ClientLocalTime;
            }

            _uow.ServiceOrderItemPartRepository.AddRange(orderItemPartChargeResult.New, false);

            decimal? partsDiscount = await _uow.ServiceOrderRepository.GetPartsDiscountAsync(orderId);

            var partPriceViews = (await _serviceGroupPartService.GetServiceGroupPartPriceViewsAsync(groupId.Value, vendorCompanyId)).Where(item => !item.IsItemCharge);

            var itemPartPriceResult = partPriceViews.UpsertOrderParts(existingOrderItemParts, orderId, null, partsDiscount);

            foreach (var orderItemPart in itemPartPriceResult.New)
            {
                orderItemPart.CreatedById = _sydabexContext.EmployeeId;
                orderItemPart.CreatedBy = _sydabexContext.EmployeeAliasFullName;
                orderItemPart.ChargeDate = _sydabexContext.ClientLocalTime;
            }

            _uow.ServiceOrderItemPartRepository.AddRange(itemPartPriceResult.New, false);

            // Any existing part that neither upsert reported as modified is removed. With five
            // existing parts and three matched by charges or part prices, the other two are
            // deleted.
            var itemPartsModified = orderItemPartChargeResult.Modified.Concat(itemPartPriceResult.Modified).Distinct();

            var orderItemPartsToDelete = existingOrderItemParts.Except(itemPartsModified);

            _uow.ServiceOrderItemPartRepository.RemoveRange(orderItemPartsToDelete);

            // The work-location flags come from the template, and the shipping step below reads
            // the updated IsLocalPickup, so this call must run first.
            order.UpdateWorkLocation(templateView.OnSiteService, templateView.InHouseService, templateView.IsLocalPickup, templateView.IsShipToVendor);

            if (order.IsLocalPickup)
            {
                // LocalPickup is set only when the order and its contract both allow local pickup
                // and no shipping option has been chosen yet. A null contract skips it.
                if (order.ServiceContract?.IsLocalPickup == true && order.ShippingOption == OrderShippingOption.None)
                {
                    order.SetShippingOption(OrderShippingOption.LocalPickup);
                }
            }
            
            // The group id is recorded on the order through UpdateMasterTemplate and saved in the
            // same CompleteAsync as the tasks and parts.
            order.UpdateMasterTemplate(groupId);

            await _uow.CompleteAsync();

            await _eventPublisher.PublishAsync(new PartRepairChangedEvent(orderId));
        }

        /// <summary>
        /// Passes the asset ids straight to the agreement item repository and returns its task
        /// without awaiting it. The result is a nullable template id.
        /// </summary>
        public Task<int?> GetAgreementItemMasterTemplateIdAsync(int[] assetIds)
        {
            return _uow.ServiceAgreementItemRepository.GetAgreementItemMasterTemplateIdAsync(assetIds);
        }
    }
}
