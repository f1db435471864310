/*
 * Adds the requested assets and their child assets to a service order and returns how many were
 * added or restored. Soft-deleted order items that match the request are undeleted instead of
 * being created again. When a vendor is selected, the order's client site, vendor site and owner
 * may be filled in from the first asset and its schedule segments. Client pricing is then resolved
 * and one order item is created per new asset segment, in groups with one commit per group.
 * MediatR events report progress and completion, and prices, results and order weight are
 * recalculated for the affected items.
 */
using MediatR;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements;
using Sydabex.Core.Shared.Filters.Client;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Service.Communications.Events;
using ServiceOrderCommon.Service.Extensions;
using ServiceOrderCommon.Service.Extensions.ServiceOrders;
using ServiceOrderCommon.Service.Models;
using ServiceOrderCommon.Service.Services.Assets.Interfaces;
using ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Orders.Views;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem;
using ServiceOrderCommon.Storage.Repositories.Schedules.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Service.Services.ServiceOrders
{
    public sealed partial class ServiceOrderService : IServiceOrderService
    {
        /// <summary>
        /// Result counts cover both created and restored items, plus serials skipped as duplicates
        /// and any client site that was changed.
        /// </summary>
        public async Task<AssetAddResultModel> AddAssetsToServiceOrderAsync(AddAssetsToServiceOrderDescriptor descriptor)
        {
            // Prepare Result
            var result = new AssetAddResultModel
            {
                AssetCount = 0,
                AlreadyAddedAssetSerials = new List<string>(),
                ChangedClientSiteId = null,
            };

            // This list includes soft-deleted rows, which the restore step relies on, and it is
            // appended to in the item loop so that repeats within one call are caught.
            var assetsAlreadyAdded = await _uow.ServiceOrderItemRepository.GetOrderAssetSegmentViewsAsync(descriptor.ServiceOrderId);

            #region To Restore

            // Pairs each requested asset id with the schedule segment ids from the form.
            var assetsFromForm = descriptor.AssetIds
                .CreateAssetSegmentViews(descriptor.ScheduleSegmentIds?.ToArray());

            // A missed service record, when given, supplies the service date for the new items and
            // is soft-deleted once every group has been committed.
            var missedAsr = descriptor.MissedAsrId.HasValue
                ? await _uow.AssetServiceRecordRepository.FindAsync((int)descriptor.MissedAsrId)
                : null;

            // Child assets that go on the order along with their parents get views with no
            // schedule segment.
            var assetIdsSegmentChildren = await _uow.AssetRepository
                .GetIncludingToOrderChildAssetIdsAsync(descriptor.AssetIds);

            var children = assetIdsSegmentChildren
                .CreateAssetSegmentViews(null);

            var assetIdsToRestore = Array.Empty<int>();
            // Previously deleted items that match a requested or child asset segment are restored
            // rather than duplicated. Only rows that still have an order item id can be undeleted.
            var assetSegmentsToRestore = assetsAlreadyAdded
                .Where(item => item.IsDeleted && assetsFromForm.Concat(children).Contains(item))
                .Where(item => item.ServiceOrderItemId.HasValue)
                .Select(item => new
                {
                    item.ServiceOrderItemId,
                    item.AssetId,
                })
                .ToArray();

            if (assetSegmentsToRestore.Any())
            {
                // These are service order item ids, not asset ids, and they are later merged with
                // the ids of newly created items.
                assetIdsToRestore = assetSegmentsToRestore
                    .Where(item => item.ServiceOrderItemId.HasValue)
                    .Select(item => item.ServiceOrderItemId.Value)
                    .ToArray();

                // Items are undeleted before their results and prices are recomputed, so the
                // recalculation sees them as active; order weight follows once the item prices are
                // updated.
                await _orderItemService.UndeleteAsync(assetIdsToRestore);
                await _orderItemService.UpdateServiceOrderItemResultsAsync(assetIdsToRestore);
                await _orderItemService.RecalculateOrderItemPricesAsync(assetIdsToRestore);
                await RecalculateOrderWeightAsync(descriptor.ServiceOrderId);
            }
            #endregion

            // New Asset Ids (to be added)
            var assets = assetsFromForm
                .Union(children)
                .Where(item => item.Skip == false)
                .Where(item => item.IsDeleted == false)
                .ToList();

            var assetIds = assets
                .Select(item => item.AssetId)
                .Distinct()
                .ToArray();

            var serviceOrder = await _uow.ServiceOrderRepository.GetServiceOrderProcessViewAsync(descriptor.ServiceOrderId);
            var clientCompanyId = serviceOrder.ClientCompanyId;
            var clientVendorId = serviceOrder.ClientVendorId;
            var vendorCompanyId = serviceOrder.VendorCompanyId;
            var vendorIsSelected = serviceOrder.VendorIsSelected();
            var userId = serviceOrder.OwnerId;

            var assetsForProcessing = await _uow.AssetRepository.GetAssetItemViewsAsync(
                assetIds, clientCompanyId, clientVendorId);

            // When no asset passes the company and vendor lookup, only restored items are counted,
            // but AddedEvent is still published for them.
            if (assetsForProcessing.Count == 0)
            {
                result.AssetCount = assetIdsToRestore.Length;
                await _mediator.Publish(new AddedEvent(descriptor.ServiceOrderId, assetIdsToRestore));

                return result;
            }

            // The first asset and its segment drive site resolution for the whole order.
            var assetId = assetIds.FirstOrDefault();

            var scheduleSegmentId = assets
                .FirstOrDefault(item => item.AssetId == assetId)?.ScheduleSegmentId;

            // Site ids are kept only when the order already has items, so an empty order has its
            // sites derived again from the first asset.
            var serviceSegmentSiteId = serviceOrder.ItemCount != 0
                ? serviceOrder.ClientSiteId : null;

            var vendorSegmentSiteId = serviceOrder.ItemCount != 0
                ? serviceOrder.VendorSiteId : null;

            if (!serviceSegmentSiteId.HasValue && vendorIsSelected)
            {
                // The client site comes from the first asset; when it differs from the order's, it
                // is saved and reported in ChangedClientSiteId.
                serviceSegmentSiteId = await _uow.AssetRepository.GetSiteIdAsync(assetId);

                if (serviceSegmentSiteId.HasValue
                && serviceSegmentSiteId != serviceOrder.ClientSiteId)
                {
                    var so = await _uow.ServiceOrderRepository.FindAsync(descriptor.ServiceOrderId);

                    so.ClientSiteId = serviceSegmentSiteId;

                    await UpdateServiceOrderAsync(so);

                    result.ChangedClientSiteId = serviceSegmentSiteId;
                }
            }

            // Fallback chain for the vendor site: the schedule segment's service site, the vendor
            // site mapped to the client site (0 when none), the account representative site for
            // non-internal orders, the asset's service schedule, then the first processed asset's
            // own site for internal orders or its vendor site otherwise.
            if (!vendorSegmentSiteId.HasValue && vendorIsSelected)
            {
                // A null segment id fails this comparison, so that lookup is skipped.
                if (scheduleSegmentId > 0)
                {
                    vendorSegmentSiteId = await _uow.ServiceScheduleSegmentRepository
                        .GetScheduleSegmentServiceSiteIdAsync((int)scheduleSegmentId);
                }

                if (!vendorSegmentSiteId.HasValue)
                {
                    vendorSegmentSiteId = await _uow.ClientVendorSiteRepository
                        .GetVendorSiteIdForClientAsync(serviceSegmentSiteId.GetValueOrDefault(), (int)vendorCompanyId);
                }

                if (!serviceOrder.Internal && !vendorSegmentSiteId.HasValue)
                {
                    vendorSegmentSiteId = await _uow.ClientVendorRepository
                        .GetAccountRepresentativeSiteIdAsync(clientVendorId);
                }

                if (!vendorSegmentSiteId.HasValue)
                {
                    vendorSegmentSiteId = await _uow.AssetServiceScheduleRepository
                        .GetScheduleSegmentServiceSiteIdAsync(assetId, (int)vendorCompanyId);
                }

                if (!vendorSegmentSiteId.HasValue)
                {
                    vendorSegmentSiteId = serviceOrder.Internal
                        ? assetsForProcessing.FirstOrDefault()?.SiteId
                        : assetsForProcessing.FirstOrDefault()?.VendorSiteId;
                }

                // The vendor site is written only when it actually changes.
                if (vendorSegmentSiteId.HasValue
                && vendorSegmentSiteId != serviceOrder.VendorSiteId)
                {
                    await UpdateVendorSiteAsync(
                        serviceOrderId: serviceOrder.ServiceOrderId,
                        vendorCompanyId: serviceOrder.VendorCompanyId,
                        vendorSiteId: vendorSegmentSiteId);
                }
            }

            List<AssetDueServiceView> scheduleSegmentViews;

            // With UseDueSegment, every due segment of the assets is loaded; otherwise only the
            // segments chosen on the form are loaded.
            if (descriptor.UseDueSegment)
            {
                scheduleSegmentViews = await _uow.ServiceScheduleSegmentRepository
                    .GetDueSegmentViewsAsync(assetIds);
            }
            else
            {
                var scheduleSegmentIds = assets
                    .Where(item => item.ScheduleSegmentId.HasValue)
                    .Select(item => (int)item.ScheduleSegmentId)
                    .Distinct()
                    .ToList();

                scheduleSegmentViews = await _uow.ServiceScheduleSegmentRepository
                    .GetDueSegmentViewsByScheduleSegmentIdsAsync(scheduleSegmentIds);
            }

            // An order with no owner takes the owner of the first loaded segment view, and that
            // owner is saved to the order.
            if (userId == null)
            {
                userId = scheduleSegmentViews.FirstOrDefault()?.OwnerId;

                if (userId != null)
                {
                    var so = await _uow.ServiceOrderRepository.FindAsync(descriptor.ServiceOrderId);

                    so.OwnerId = userId;

                    await UpdateServiceOrderAsync(so);
                }
            }

            // New item numbers continue after the highest existing number, e.g. max 7 gives 8, 9,
            // and so on.
            var maxOrderItemNumber = await _uow.ServiceOrderRepository.GetMaxOrderItemNumberAsync(descriptor.ServiceOrderId);

            var currentDate = _orderContext.ClientLocalTime.Date;

            var actualServicePricingId = await _uow.ServicePricingRepository
                .GetCompanyActualServicePricingIdAsync(serviceOrder.ToServicePricingFilter(currentDate));

            // A separate client pricing is looked up only when the client and vendor companies
            // differ.
            var assetClientServicePricingId = clientCompanyId != vendorCompanyId
                ? await _uow.ServicePricingRepository.GetClientActualServicePricingIdAsync(
                    serviceOrder.ToServicePricingFilter(currentDate))
                : null;

            var list = new List<ServiceOrderItem>();
            var createdCounter = 0;
            // Assets are processed in groups from Split(100), with one commit per group.
            foreach (var assets_piece in assets.Split(100))
            {
                foreach (var assetDescriptor in assets_piece)
                {
                    var assetForProcessing = assetsForProcessing
                        .FirstOrDefault(item => item.AssetId == assetDescriptor.AssetId);

                    // Assets filtered out by the company or vendor lookup are skipped without
                    // being reported.
                    if (assetForProcessing == null)
                    {
                        continue;
                    }

                    // An asset already on the order with the same segment is reported by its
                    // readable asset number instead of being added again.
                    if (assetsAlreadyAdded.ContainsAssetSegment(assetDescriptor.AssetId, assetDescriptor.ScheduleSegmentId))
                    {
                        result
                            .AlreadyAddedAssetSerials
                            .Add(assetForProcessing
                            .ManufacturerPartNumber.AssetNumber(assetForProcessing.SerialNumber, assetForProcessing.AssetTag));

                        continue;
                    }

                    // An explicit non-zero segment is matched exactly. Otherwise next-group
                    // segments come first, then the earliest NextServiceDate: among segments due
                    // on 5 May and 1 May with neither in the next group, 1 May is picked.
                    var assetSegment = assetDescriptor.ScheduleSegmentId != null && assetDescriptor.ScheduleSegmentId != 0
                        ? scheduleSegmentViews
                        .FirstOrDefault(item => item.AssetId == assetDescriptor.AssetId &&
                                                item.ScheduleSegmentId == assetDescriptor.ScheduleSegmentId)
                        : scheduleSegmentViews
                        .Where(item => item.AssetId == assetDescriptor.AssetId)
                        .OrderByDescending(item => item.IsNextGroup)
                        .ThenBy(item => item.NextServiceDate)
                        .FirstOrDefault();

                    // A second check uses the segment actually resolved, because an asset sent
                    // without a segment may map to one already on the order; this case is skipped
                    // silently.
                    if (assetsAlreadyAdded.ContainsAssetSegment(
                        assetId: assetDescriptor.AssetId,
                        segmentId: assetSegment?.ScheduleSegmentId))
                    {
                        continue;
                    }

                    // Recording the descriptor stops a later repeat in this same call from
                    // creating a second item.
                    assetsAlreadyAdded.Add(assetDescriptor);
                    maxOrderItemNumber++;

                    // Pricing precedence is the client-specific pricing, then the segment's client
                    // pricing, then the company's current pricing; without a selected vendor no
                    // pricing id is set.
                    var clientServicePricingId = vendorIsSelected
                        ? assetClientServicePricingId ?? assetSegment?.ClientServicePricingId ?? actualServicePricingId
                        : null;

                    // Each new item is scheduled at the missed service record's date instead of
                    // the segment's next due date.
                    if (missedAsr != null && assetSegment != null)
                    {
                        assetSegment.NextServiceDate = missedAsr.ServiceDate;
                    }

                    var soItem = AddAssetToServiceOrder(
                        serviceOrderInfo: serviceOrder,
                        asset: assetForProcessing,
                        assetDueServiceView: assetSegment,
                        itemNumber: maxOrderItemNumber,
                        servicePricingId: clientServicePricingId);

                    list.Add(soItem);

                    createdCounter++;

                    // A running count is published after each created item as a progress signal.
                    await _mediator.Publish(
                      new AllProcessedItemsCountEvent(createdCounter));
                }

                await _uow.CompleteAsync();
            }

            if (missedAsr != null)
            {
                // The missed record is soft-deleted only after all items have been committed.
                missedAsr.IsDeleted = true;
                await _uow.CompleteAsync();
            }

            var assetsAddedIds = list.Select(item => item.Id).ToArray();
            // Restored item ids are combined with created ones so that a single AddedEvent covers
            // both.
            var resultIds = assetsAddedIds.Union(assetIdsToRestore).ToArray();

            await _mediator.Publish(new AddedEvent(descriptor.ServiceOrderId, resultIds));
            // The vendor assignment is attempted for all asset ids that were considered, not only
            // for those that were added.
            await _assetCoreService.TryAssignAssetsToVendorAsync(assetIds, clientVendorId);
            await _mediator.Publish(new AddingAssetsToOrderCompetedEvent(createdCounter, assetsAddedIds));

            var sosers = await _uow.ServiceOrderItemRepository.GetOrderAssetServiceRecordsAsync(descriptor.ServiceOrderId);

            // Service levels are taken from segments only when the order has a selected vendor.
            if (vendorIsSelected)
            {
                await UpdateServiceLevelsFromSegmentsAsync(list, sosers, serviceOrder.VendorCompanyId);
            }

            // Restored items were already recalculated above, so this step covers only newly
            // created items.
            if (list.Count > 0)
            {
                await _orderItemService.UpdateServiceOrderItemResultsAsync(assetsAddedIds);
                await _orderItemService.RecalculateOrderItemPricesAsync(assetsAddedIds);
                await RecalculateOrderWeightAsync(descriptor.ServiceOrderId);
            }

            // For example, 3 created plus 2 restored items gives an AssetCount of 5.
            result.AssetCount = list.Count + assetIdsToRestore.Length;

            return result;
        }
    }
}
