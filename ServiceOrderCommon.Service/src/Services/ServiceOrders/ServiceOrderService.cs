/*
 * Part of the service order service: it ties service orders to master agreements and copies or
 * recomputes service levels on order items. UpdateMasterAgreementIdAsync adds one asset service
 * record per descriptor, matched to a schedule segment. It then stamps the order with the
 * agreement found for the first descriptor's asset. UpdateServiceLevelFromSourceOrderAsync pairs
 * target and source items by position and copies levels in saved batches of 100, publishing
 * progress events. The segment-based overloads load items and record views, then hand them to a
 * shared overload.
 */
using AutoMapper;
using MediatR;
using Microsoft.Extensions.Options;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Exceptions;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Extensions;
using ServiceOrderCommon.Domain.Models.Agreements;
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Domain.Models.Measurements;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Resources;
using ServiceOrderCommon.Storage;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.Agreements.Views;
using ServiceOrderCommon.Storage.Repositories.Schedules.Views;
using ServiceOrderCommon.Service.Context.Interfaces;
using ServiceOrderCommon.Service.Extensions;
using ServiceOrderCommon.Service.Models;
using ServiceOrderCommon.Service.Services.Assets.Interfaces;
using ServiceOrderCommon.Service.Services.Clients.Interfaces;
using ServiceOrderCommon.Service.Services.ServiceCapabilities.Interfaces;
using ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using ServiceOrderCommon.Service.Services.Settings.Interfaces;
using ServiceOrderCommon.Service.Visitors;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using ViewOrderItem = ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem;
using ViewOrder = ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;
using ViewSchedule = ServiceOrderCommon.Storage.Repositories.Schedules.Views;
using DomainOrderItem = ServiceOrderCommon.Domain.Models.Orders.ServiceOrderItem;
using ServiceOrderCommon.Service.Communications.Events;
using ServiceOrderCommon.Service.Communications.Events.OrderItem;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Views;
using AutoMapper.QueryableExtensions;
using ServiceOrderCommon.Storage.Repositories.Orders.Views;

namespace ServiceOrderCommon.Service.Services.ServiceOrders
{
    /// <summary>
    /// Handle all options about service order
    /// </summary>
    public sealed partial class ServiceOrderService : IServiceOrderService
    {
        /// <summary>
        /// Shared unit of work; every repository call goes through it, and CompleteAsync on it
        /// persists the staged batches.
        /// </summary>
        private readonly IOrderUnitOfWork _uow;
        private readonly IOrderContext _orderContext;
        private readonly ISettingService _settingService;
        private readonly IServiceOrderItemService _orderItemService;
        private readonly IServiceOrderNoteService _orderNoteService;
        private readonly IClientVendorService _clientVendorService;
        private readonly IAssetAggregateService _assetCoreService;
        private readonly IServiceTypeService _serviceTypeService;
        private readonly IMediator _mediator;
        private readonly MeasurementCommon.Service.Services.Measurements.Interfaces.IMeasurementInitService _measurementInitService;
        private readonly IMapper _mapper;

        /// <summary>
        /// Updates the master agreement tied to a given service. Essentially updates
        /// a service with master agreement-related information
        /// </summary>
        public async Task UpdateMasterAgreementIdAsync(int serviceOrderId, List<AssetDueSegmentDescriptor> descriptors)
        {
            // Supplies the client vendor id used to rank segments, plus the numbering, status and
            // provider details copied onto each record.
            var serviceOrderInfo = await _uow.ServiceOrderRepository.GetServiceOrderProcessViewAsync(serviceOrderId);
            var clientVendorId = serviceOrderInfo.ClientVendorId;

            // First retrieve the scheduled segments
            var scheduleSegmentViews = await _uow.ServiceScheduleSegmentRepository.GetDueSegmentViewsAsync(descriptors.GetAssetIds());

            // Now select the proper segment descriptor
            foreach (var descriptor in descriptors)
            {
                // With no segment id (null or 0), the asset's segments are ranked with those
                // matching the order's client vendor first (descending on a bool puts true first),
                // then by earliest NextServiceDate. Example: a matching segment due in March beats
                // a non-matching one due in January. Otherwise the exact asset and segment pair is
                // required. Either way the result may be null, leaving the segment fields null.
                AssetDueServiceView scheduleSegmentView = descriptor
                    .ScheduleSegmentId.GetValueOrDefault() == 0
                    ? scheduleSegmentViews
                        .Where(item => item.AssetId == descriptor.AssetId)
                        .OrderByDescending(item => item.ClientVendorId == clientVendorId)
                        .ThenBy(item => item.NextServiceDate).FirstOrDefault()
                    : scheduleSegmentViews.FirstOrDefault(item => item.AssetId == descriptor.AssetId && item.ScheduleSegmentId == descriptor.ScheduleSegmentId);

                // When a parent order number exists, the custom number is built from the vendor
                // company id and that parent number; otherwise the order's own custom number is
                // used. Submitted orders start as Inspected, all others as Unknown.
                var assetServiceRecord =
                    new AssetServiceRecord
                    {
                        AssetId = descriptor.AssetId,
                        CustomOrderNumber = serviceOrderInfo.ParentServiceOrderNumber.HasValue
                        ? serviceOrderInfo.VendorCompanyId.
                            ServiceOrderFullNumber(serviceOrderInfo.ParentServiceOrderNumber.Value)
                        : serviceOrderInfo.CustomOrderNumber,
                        ServiceOrderNumber = serviceOrderInfo.ServiceOrderNumber,
                        ResultStatus = serviceOrderInfo.OrderStatus.IsOrderSubmitted() ?
                            AssetServiceResultStatus.Inspected : AssetServiceResultStatus.Unknown,
                        AsFoundResult = AssetServiceResultStatus.Unknown,
                        AsLeftResult = AssetServiceResultStatus.Unknown,
                        ServiceDate = _orderContext.ClientLocalTime.Date,
                        ServiceScheduleSegmentId = scheduleSegmentView?.ScheduleSegmentId,
                        DueDate = GetAssetItemDueDate(scheduleSegmentView, _orderContext.ClientLocalTime.Date),
                        SegmentName = scheduleSegmentView?.SegmentName,
                        ScheduleName = scheduleSegmentView?.ScheduleName,
                        ProviderCompany = serviceOrderInfo.VendorCompanyName,
                        ProviderPhone = serviceOrderInfo.ProviderPhone
                    };

                // Records are only added to the unit of work here, not saved one at a time.
                _uow.AssetServiceRecordRepository.Add(assetServiceRecord);
            }

            // Guards First() below, which would throw on an empty list; the agreement is looked up
            // from the first descriptor's asset only.
            if (descriptors.IsAny())
            {
                // Assign the Master Ageement items id
                var serviceOrder = await _uow.ServiceOrderRepository.FindAsync(serviceOrderId);
                var serviceAgreement = await _uow.ServiceAgreementItemRepository.GetMasterAgreementViewByAssetAsync(descriptors.First().AssetId);

                serviceOrder.MasterAgreementId = serviceAgreement.ServiceAgreementId;
                serviceOrder.PONumber = serviceAgreement.PONumber;
                serviceOrder.SecondaryPo = serviceAgreement.SecondaryPoNumber;

                await UpdateServiceOrderAsync(serviceOrder);
            }
        }

        /// <summary>
        /// Changes the master agreement for a given service order
        /// </summary>
        public async Task ChangeMasterAgreementAsync(int serviceOrderId, int? serviceAgreementId)
        {
            var serviceOrder = await _uow.ServiceOrderRepository.FindAsync(serviceOrderId);

            // Returns without writing when nothing changes, including when both values are null.
            if (serviceOrder.MasterAgreementId == serviceAgreementId)
            {
                return;
            }

            if (serviceAgreementId != null)
            {
                var serviceAgreement = await _uow.ServiceAgreementItemRepository.GetMasterAgreementViewAsync(serviceAgreementId.Value);

                serviceOrder.MasterAgreementId = serviceAgreement.ServiceAgreementId;
                serviceOrder.PONumber = serviceAgreement.PONumber;
                serviceOrder.SecondaryPo = serviceAgreement.SecondaryPoNumber;
            }
            else
            {
                // Clearing the agreement leaves PONumber and SecondaryPo as they were.
                serviceOrder.MasterAgreementId = null;
            }

            await UpdateServiceOrderAsync(serviceOrder);
        }

        #region Orders
        /// <summary>
        /// Updates the service level information from a source order
        /// </summary>
        public async Task UpdateServiceLevelFromSourceOrderAsync(
            int sourceOrderId, int[] serviceOrderItemIds, int[] sourceOrderItemIds, ViewOrder.ServiceOrderProcessView serviceOrderInfo)
        {
            // Nothing to copy into, so no views are loaded and no events are published.
            if (serviceOrderItemIds.Empty())
            {
                return;
            }

            // Both lists come back sorted so that the item at index i is paired with the source
            // item at index i; the pairing depends entirely on that shared ordering.
            var serviceOrderItems = await _orderItemService.GetSortedAsync(serviceOrderItemIds);
            var sourceOrderItems = await _orderItemService.GetSortedAsync(sourceOrderItemIds);

            // Pre-fetch tasks.
            var serviceLevelIds = await _uow.ServiceOrderItemTaskRepository
                .GetServiceLevelIdsByServiceOrderItemsAsync(sourceOrderItemIds);

            // Level and option views for the whole source order are fetched once and reused for
            // every item instead of per item.
            var itemServiceLevelViews = await _uow.ServiceOrderItemRepository
                .GetServiceOrderItemAssetLevelViewsAsync(sourceOrderId);

            var itemServiceOptionViews = await _uow.ServiceOrderItemTaskRepository
                .GetServiceOrderOptionViewsAsync(sourceOrderId);

            // One update model is built for all items and applied to each pair in the loop.
            var serviceUpdateModel = await BuildServiceUpdateModelAsync(serviceLevelIds, serviceOrderItemIds, serviceOrderInfo, null);

            // Running count across all batches; it feeds both the per-item and the completion
            // events.
            int updatedServiceOrderItems = 0;

            // Update and save the service order item per iteration.
            foreach (var dtos in serviceOrderItems.Split(100))
            {
                // Fresh lists per batch; AcceptItemFromSourceItem fills them, and they are staged
                // after the batch.
                var newServiceOrderItemTasks = new List<ServiceOrderItemTask>();
                var newServiceOrderItemFields = new List<ServiceOrderItemField>();

                foreach (var serviceOrderItem in dtos)
                {
                    // The index is taken in the full list, not the batch. Items without a source
                    // counterpart are skipped: with 5 targets and 3 sources, indexes 3 and 4 are
                    // skipped and the count ends at 3.
                    var idx = serviceOrderItems.IndexOf(serviceOrderItem);

                    if (idx < 0 || idx >= sourceOrderItems.Count)
                    {
                        continue;
                    }

                    var sourceOrderItem = sourceOrderItems[idx];

                    serviceUpdateModel.AcceptItemFromSourceItem(serviceOrderItem, sourceOrderItem,
                            newServiceOrderItemTasks, newServiceOrderItemFields, itemServiceLevelViews, itemServiceOptionViews);

                    updatedServiceOrderItems++;

                    // Publishes the running count after each copied item, so listeners see 1, 2, 3
                    // and so on.
                    await _mediator.Publish(new OrderItemUpdatedEvent(updatedServiceOrderItems));
                }

                _uow.ServiceOrderItemTaskRepository.AddRange(newServiceOrderItemTasks);
                _uow.ServiceOrderItemFieldRepository.AddRange(newServiceOrderItemFields);

                // Saves once per batch. For 250 items the batches are 100, 100 and 50, so three
                // saves.
                await _uow.CompleteAsync(false);
            }

            // Reports the total copied, which excludes skipped items.
            await _mediator.Publish(new UpdatingOrderItemsCompletedEvent(updatedServiceOrderItems));

            // Update service level in order items
            int[] assetServiceRecordIds = serviceOrderItems.Select(item => item.AssetServiceRecordId).Distinct().ToArray();

            // Record ids come from every target item, skipped ones included, and are deduplicated
            // so each record is updated once.
            await _orderItemService.UpdateAssetServiceLevelAsync(assetServiceRecordIds);
        }

        /// <summary>
        /// Updates the service levels from segments
        /// </summary>
        public async Task<int[]> UpdateServiceLevelsFromSegmentsAsync(int orderId, int vendorCompanyId)
        {
            // Loads every item in the order; the returned ids cover all of them.
            var orderItems = await _uow.ServiceOrderItemRepository.GetByOrderAsync(orderId);

            if (orderItems.Empty())
            {
                return Array.Empty<int>();
            }

            var orderAssetServiceRecordViews = await _uow.ServiceOrderItemRepository.GetOrderAssetServiceRecordsAsync(orderId);

            await UpdateServiceLevelsFromSegmentsAsync(orderItems, orderAssetServiceRecordViews, vendorCompanyId);

            return orderItems.Select(x => x.Id).ToArray();
        }

        /// <summary>
        /// Updates the service levels from segments 
        /// </summary>
        public async Task<int[]> UpdateServiceLevelsFromSegmentsAsync(int[] orderItemIds, int vendorCompanyId)
        {
            // Items are loaded by id; ids with no match simply produce no item.
            var orderItems = await _uow.ServiceOrderItemRepository.GetAsync(orderItemIds);

            if (orderItems.Empty())
            {
                return Array.Empty<int>();
            }

            // The order id comes from the first loaded item, so all ids are expected to belong to
            // one order.
            var orderAssetServiceRecordViews = await _uow.ServiceOrderItemRepository.GetOrderAssetServiceRecordsAsync(
                orderItems.First().ServiceOrderId, orderItemIds);

            await UpdateServiceLevelsFromSegmentsAsync(orderItems, orderAssetServiceRecordViews, vendorCompanyId);

            // Returns the ids as passed in, even if some were not found.
            return orderItemIds;
        }
        #endregion
    }
}
