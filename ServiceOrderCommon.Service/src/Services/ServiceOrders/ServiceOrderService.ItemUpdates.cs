/*
 * Updates service order items from schedule segments, previous service levels and the order's
 * master agreement, then saves the new item tasks and fields through the shared unit of work
 * `_uow`. The segment-driven path loads every lookup once and clears empty item tasks. It builds a
 * ServiceUpdateModel, passes each item to it and saves once per group of items. After that it
 * refreshes asset service levels, adds missing order assignments and, for submitted orders,
 * publishes a submission event. UpdateServiceOrderItemsAsync runs the same accept-and-save cycle
 * with service levels and segment views taken from a descriptor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MediatR;
using Microsoft.Extensions.Logging;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Service.Communications.Events;
using ServiceOrderCommon.Service.Communications.Events.Order;
using ServiceOrderCommon.Service.Communications.Events.OrderItem;
using ServiceOrderCommon.Service.Extensions.AssetServiceRecord;
using ServiceOrderCommon.Service.Extensions.ScheduleOption;
using ServiceOrderCommon.Service.Extensions.ServiceLevel;
using ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors.OrderItem;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using ServiceOrderCommon.Service.Visitors.OrderServiceUpdater;
using ServiceUpdateModel = ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.ServiceUpdateModel;
using ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Views;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.Agreements.Views;
using ServiceOrderCommon.Storage.Repositories.Assets.Views;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem;
using ServiceOrderCommon.Storage.Repositories.Schedules.Views;
using Sydabex.Core.Exceptions;
using Sydabex.Core.Lib.Exceptions;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Core.Shared.Models.Employees;

namespace ServiceOrderCommon.Service.Services.ServiceOrders
{
    public sealed partial class ServiceOrderService : IServiceOrderService
    {
        /// <summary>
        /// The list is treated as one order's items: the order id comes from the first item only,
        /// and that id drives the master agreement, status and assignment lookups.
        /// </summary>
        private async Task UpdateServiceLevelsFromSegmentsAsync(IList<ServiceOrderItem> serviceOrderItems, IList<OrderAssetServiceRecordView> orderAssetServiceRecordViews, int vendorCompanyId)
        {
            // Returning early on an empty list also keeps First() below from throwing.
            if (serviceOrderItems.Empty())
            {
                return;
            }

            // These segment ids feed both the segment service lookup and the schedule option
            // lookup further down.
            int[] segmentIds = orderAssetServiceRecordViews
                .GetServiceScheduleSegmentIds();

            List<SegmentServiceView> segmentServiceViews = await _uow.ServiceScheduleSegmentRepository
                .GetSegmentServiceViewsAsync(segmentIds);

            // Assets without a schedule segment are the ones whose previous service levels are
            // looked up below.
            int[] assetsIds = orderAssetServiceRecordViews
                .GetAssetsWithoutServiceScheduleSegment();

            int serviceOrderId = serviceOrderItems.First().ServiceOrderId;

            int? masterAgreementId = await _uow.ServiceOrderRepository
                .GetMasterAgreementIdAsync(serviceOrderId);

            // The list holds only the master agreement id, which may be null.
            List<int?> itemLinkedAgreementIds = new()
            {
                masterAgreementId
            };

            List<int> itemLinkedAgreementLevels = await _uow.ServiceAgreementRepository
                .GetServiceLevelIdsAsync(itemLinkedAgreementIds);

            List <PreviousServiceLevelView> previousServiceLevelViews = await _uow
                .ServiceOrderRepository.GetPreviousServiceLevelViews(assetsIds, vendorCompanyId);

            // Add previous service level and itemLinkedAgreementLevels
            int[] serviceLevelIds = segmentServiceViews
                .UnionServiceLevelIds(previousServiceLevelViews.GetServiceLevelIds())
                .Union(itemLinkedAgreementLevels)
                .ToArray();

            // The status is used twice: to build the model and, at the end, to decide whether the
            // submission event is published.
            ServiceOrderStatusView serviceOrderStatusView = await _uow
                .ServiceOrderRepository.GetServiceOrderStatusViewAsync(serviceOrderId);

            int[] serviceOrderItemIds = serviceOrderItems
                .Select(item => item.Id)
                .ToArray();

            // Empty tasks for these items are removed and saved before the model is built and new
            // tasks are generated.
            await ClearEmptyServiceOrderItemTasksAsync(serviceOrderItemIds);

            // No pricing id is passed on this path; pricing comes from the segment and agreement
            // data instead.
            ServiceUpdateModel serviceUpdateModel = await BuildServiceUpdateModelAsync(
                serviceLevelIds,
                serviceOrderItemIds,
                serviceOrderStatusView,
                servicePricingId: null,
                segmentServiceViews);

            List<ScheduleOptionView> scheduleOptions = await _uow
                .ServiceScheduleOptionRepository.GetScheduleOptionViewsAsync(segmentIds);

            int[] technicianIds = segmentServiceViews
                .SelectUniqueAsArray(item => item.TechnicianId);

            List<EmployeeSelectView> technicianViews = await _uow
                .EmployeeRepository.GetEmployeeSelectViewsAsync(technicianIds);

            // Collects accepted items across all groups; it later supplies the asset service
            // record ids and the item ids for the submission event.
            var updatedItems = new List<ServiceOrderItem>();

            // Running count across groups; each published event carries the count so far, so the
            // third accepted item publishes 3.
            int updatedServiceOrderItems = 0;
            // Agreement segments of the master agreement are fetched once, outside the loop, and
            // then filtered per item.
            List<AgreementSegmentView> itemLinkedAgreements = await _uow.ServiceAgreementItemRepository
                .GetAgreementSegmentViewsAsync(masterAgreementId);

            List<ServiceOrderItemAssetProductView> itemAssetProductViews = await _uow.ServiceOrderItemRepository.GetServiceOrderItemAssetProductViewsAsync(serviceOrderItemIds);

            // Each group gets its own task and field lists and its own save, so the changes staged
            // for one group are persisted before the next group starts.
            foreach (IEnumerable<ServiceOrderItem> itemsInBatch in serviceOrderItems.Split(100))
            {
                // Fresh lists per group keep each save from adding records that belong to an
                // earlier group.
                List<ServiceOrderItemTask> newServiceOrderItemTasks = new();
                List<ServiceOrderItemField> newServiceOrderItemFields = new();

                foreach (ServiceOrderItem serviceOrderItem in itemsInBatch)
                {                    
                    // Matches the item's asset and product view by item id; the first match wins.
                    ServiceOrderItemAssetProductView itemAssetProductView = itemAssetProductViews
                        .FirstOrDefault(item => item.ServiceOrderItemId == serviceOrderItem.Id);                    

                    // Takes the first agreement segment that is either for this item's asset or
                    // has no asset; list order decides between several matches. For example, with
                    // segments for asset 7 and for no asset, an item on asset 9 gets the no-asset
                    // one; null when nothing matches.
                    AgreementServiceView agreement = itemLinkedAgreements
                    .Where(item => item.AssetId == itemAssetProductView.AssetId || item.AssetId is null)
                    .Select(item => new AgreementServiceView
                    {
                        ServiceAgreementId = item.ServiceAgreementId,
                        ServiceAgreementItemId = item.ServiceAgreementItemId,
                        ServiceGroupId = item.ServiceGroupId,
                        AllowVendorSelectSpecifications = item.AllowVendorSelectSpecifications,
                        ServiceLevelId = item.ServiceLevelId,
                        ServiceLevelName = item.ServiceLevelName,
                        ServiceLevelCode = item.ServiceLevelCode,
                        ServicePricingId = item.ServicePricingId,
                        ServiceOptionIds = item.ServiceOptionIds,
                        SalePrice = item.SalePrice,
                        ListPrice = item.ListPrice,
                        HourlyPrice = item.HourlyPrice,
                        ServiceAgreementPoNumber = item.ServiceAgreementPoNumber
                    })
                    .FirstOrDefault();

                    // Only a true result counts the item as updated, adds it to updatedItems and
                    // raises a progress event.
                    if (serviceUpdateModel.AcceptItemForAssetSegment(serviceOrderItem,
                        newServiceOrderItemTasks: newServiceOrderItemTasks,
                        newServiceOrderItemFields: newServiceOrderItemFields,
                        orderAssetServiceRecordViews,
                        segmentServiceViews,
                        scheduleOptions,
                        previousServiceLevelViews,
                        technicianViews,
                        agreement,
                        vendorCompanyId) == true)
                    {
                        updatedServiceOrderItems++;
                        updatedItems.Add(serviceOrderItem);     
                        
                        await _mediator.Publish(new OrderItemUpdatedEvent(updatedServiceOrderItems));
                    }
                }

                // Obsolete fields are read from the model after every item in the group has been
                // accepted, and their removal is staged before the new fields are added.
                var itemFields = serviceUpdateModel.GetObsoleteItemFieldsFromExistingItemFields();

                _uow.ServiceOrderItemTaskRepository.AddRange(newServiceOrderItemTasks);
                _uow.ServiceOrderItemFieldRepository.RemoveRange(itemFields);
                _uow.ServiceOrderItemFieldRepository.AddRange(newServiceOrderItemFields);

                await _uow.CompleteAsync(false);
            }

            // Sent once after all groups, with the final number of updated items.
            await _mediator.Publish(new UpdatingOrderItemsCompletedEvent(updatedServiceOrderItems));

            // Only updated items contribute, and repeated asset service records are collapsed to
            // one id.
            int[] assetServiceRecordIds = updatedItems
                .Select(item => item.AssetServiceRecordId)
                .Distinct()
                .ToArray();

            await _orderItemService.UpdateAssetServiceLevelAsync(assetServiceRecordIds);

            // Assignments use all segment views loaded for the order, not only those of updated
            // items.
            await UpdateAssignmentsFromSegmentsAsync(segmentServiceViews, serviceOrderId, vendorCompanyId);

            // On a submitted order, the submission event carries only the items updated here,
            // because the item id array is overwritten with them.
            if (ServiceOrderUtil.IsOrderSubmitted(serviceOrderStatusView.OrderStatus))
            {
                serviceOrderItemIds = updatedItems
                    .Select(item => item.Id)
                    .Distinct()
                    .ToArray();

                await _mediator.Publish(new OrderSubmittedEvent(serviceOrderId, serviceOrderItemIds));
                await _orderItemService.TrySetToolServiceRecordsAsync(assetServiceRecordIds);
            }
        }

        /// <summary>
        /// Adds order assignments for employees assigned to the segments or acting as segment
        /// technicians who are not yet on the order. Example: assignments [4,5], technicians [5,6]
        /// and existing [4] add 5 and 6.
        /// </summary>
        private async Task UpdateAssignmentsFromSegmentsAsync(List<SegmentServiceView> segmentServiceViews, int serviceOrderId, int vendorCompanyId)
        {
            int[] segmentIds = segmentServiceViews.SelectUniqueAsArray(item => item.ScheduleSegmentId);

            int[] assignmentIds = await _uow.SegmentEmployeeRepository.GetAssignmentIdsAsync(segmentIds, vendorCompanyId);

            int[] technicianIds = segmentServiceViews.SelectUniqueAsArray(item => item.TechnicianId);

            int[] employeeIds = await _uow.ServiceOrderAssignmentRepository.GetEmployeeIdsAsync(serviceOrderId);

            int[] employeeIdsToAssign = assignmentIds
                .Union(technicianIds)
                .Except(employeeIds)
                .ToArray();

            // With nothing to add, no save is made.
            if (employeeIdsToAssign.Empty())
            {
                return;
            }

            // The projection is deferred, so assignments are created when AddRange enumerates it.
            IEnumerable<ServiceOrderAssignment> serviceOrderAssignments = employeeIdsToAssign
                .Select(item => ServiceOrderAssignment.Create(item, serviceOrderId));

            _uow.ServiceOrderAssignmentRepository.AddRange(serviceOrderAssignments);

            await _uow.CompleteAsync(false);
        }

        /// <summary>
        /// Removes the tasks the repository returns as empty for the given items and saves at once,
        /// independent of any later save.
        /// </summary>
        public async Task ClearEmptyServiceOrderItemTasksAsync(int[] serviceOrderItemIds)
        {
            List<ServiceOrderItemTask> serviceOrderItemTasks = await _uow.ServiceOrderItemTaskRepository.GetEmptyServiceOrderItemTasksAsync(serviceOrderItemIds);

            _uow.ServiceOrderItemTaskRepository.RemoveRange(serviceOrderItemTasks);

            await _uow.CompleteAsync(false);
        }

        /// <summary>
        /// Loads the items, builds the model from the descriptor, and for each item asks the
        /// descriptor's SegmentUpdateModelCreator for a segment view built from the model's
        /// AsrItemView; a null view skips the item. Unlike the segment path there is no grouping
        /// and no event. The model is returned to the caller after saving.
        /// </summary>
        public async Task<ServiceUpdateModel> UpdateServiceOrderItemsAsync(OrderItemsUpdateDescriptor descriptor)
        {
            List<ServiceOrderItem> orderItems = await _uow.ServiceOrderItemRepository
                .GetEntitiesAsync(descriptor.ServiceOrderItemIds);

            ServiceUpdateModel serviceUpdateModel = await BuildServiceUpdateModelAsync(
                descriptor.ServiceLevelIds,
                descriptor.ServiceOrderItemIds,
                descriptor.ServiceOrderInfo,
                descriptor.ServicePricingId,
                descriptor.SegmentServices);

            List<ServiceOrderItemTask> serviceOrderItemTasks = new();

            List<ServiceOrderItemField> serviceOrderItemFields = new();

            foreach (ServiceOrderItem serviceOrderItem in orderItems)
            {
                // The model supplies the item's view by item id, and that view is the input to the
                // descriptor's creator.
                AsrItemView asrItemView = serviceUpdateModel.GetAsrItemView(serviceOrderItem.Id);

                ServiceSegmentUpdateView serviceSegmentUpdateView = descriptor
                    .SegmentUpdateModelCreator(asrItemView);

                if (serviceSegmentUpdateView is not null)
                {
                    serviceUpdateModel.AcceptItem(serviceOrderItem,
                        serviceOrderItemTasks,
                        serviceOrderItemFields,
                        serviceSegmentUpdateView);
                }
            }

            // Obsolete fields are taken after every item has been accepted, matching the order
            // used in the grouped path.
            List<ServiceOrderItemField> itemFields = serviceUpdateModel.GetObsoleteItemFieldsFromExistingItemFields();

            _uow.ServiceOrderItemTaskRepository.AddRange(serviceOrderItemTasks);
            _uow.ServiceOrderItemFieldRepository.RemoveRange(itemFields);
            _uow.ServiceOrderItemFieldRepository.AddRange(serviceOrderItemFields);

            // One save covers all added tasks, removed fields and added fields for every item.
            await _uow.CompleteAsync(false);

            return serviceUpdateModel;
        }
    }
}
