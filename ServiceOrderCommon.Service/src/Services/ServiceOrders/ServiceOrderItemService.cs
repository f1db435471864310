/*
 * Keeps service order items and the asset service records linked to them in step as technicians
 * edit comments, checklist results, prices, agreements and work status. Most edits load an entity
 * through the shared unit of work, change it, and save through UpdateServiceOrderItemsAsync, which
 * also stamps audit fields on the items and last-updated fields on their orders. Edits made by a
 * technician then go through UpdateCheckedTechnicianAsync, which records who checked the item and
 * calls StartWorkAsync, so the first such edit can move a NotStarted item to InProgress and log
 * that in status history. Result changes feed RecalculateOrderItemsNextServiceAsync, and the
 * order-level methods copy item totals, results and asset fields onto the asset service records.
 */
using MediatR;
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Domain.Models.Tools;
using ServiceOrderCommon.Service.Communications.Events;
using ServiceOrderCommon.Service.Context.Interfaces;
using ServiceOrderCommon.Service.Extensions;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using ServiceOrderCommon.Service.Utils;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.Tools.Views;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Core.Shared.Utils.StringPattern.Containers;
using Sydabex.Core.Shared.Utils.StringPattern.StringParser;
using Sydabex.Core.Shared.Views;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ServiceOrderUtil = ServiceOrderCommon.Service.Utils.ServiceOrderUtil;

namespace ServiceOrderCommon.Service.Services.ServiceOrders;

/// <summary>
/// Every change in this class is written by calling CompleteAsync on the one unit of work passed
/// in. The order context supplies the acting employee, the company and the client's local time used
/// for each timestamp here.
/// </summary>
public sealed class ServiceOrderItemService : IServiceOrderItemService
{
    /// <summary>
    /// Every save in this class goes through this unit of work. Changes to any entity loaded
    /// through it, such as asset service records edited next to an item, are written by whichever
    /// CompleteAsync call comes next.
    /// </summary>
    private readonly IOrderUnitOfWork _uow;
    private readonly IOrderContext _orderContext;
    /// <summary>
    /// Used only to publish a PriceChangedEvent for each order whose item prices were recalculated.
    /// </summary>
    private readonly IMediator _mediator;
    /// <summary>
    /// Used only by CreateNewOrderItemFormAsync to create the measurement forms of a new item.
    /// </summary>
    private readonly IMeasurementInitService _measurementInitService;

    public ServiceOrderItemService(
        IOrderUnitOfWork uow,
        IOrderContext orderContext,
        IMediator mediator,
        IMeasurementInitService measurementInitService)
    {
        _uow = uow;
        _orderContext = orderContext;
        _mediator = mediator;
        _measurementInitService = measurementInitService;
    }

    public async Task<List<ServiceOrderItem>> GetSortedAsync(int[] orderItemIds)
    {
        // The repository result is reordered to match the caller's id array, so ids [7, 3, 9] come
        // back as items 7, 3, 9. If an id repeats, Array.IndexOf uses its first position.
        return (await _uow.ServiceOrderItemRepository.GetAsync(orderItemIds))
            .OrderBy(x => Array.IndexOf(orderItemIds, x.Id))
            .ToList();
    }

    public async Task AppendServiceCommentsAsync(int serviceOrderItemId, string serviceComments)
    {
        // Blank or whitespace-only text returns before anything is loaded, so no audit stamp is
        // set and work is not started.
        if (string.IsNullOrWhiteSpace(serviceComments))
        {
            return;
        }

        var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId);
        var assetServiceRecord = await _uow.AssetServiceRecordRepository.FindAsync(serviceOrderItem.AssetServiceRecordId);

        // The new text is always preceded by a newline, even when the existing comments are empty,
        // and the same text is appended to the asset service record's notes.
        serviceOrderItem.ServiceComments += Environment.NewLine + serviceComments;
        assetServiceRecord.ServiceNotes += Environment.NewLine + serviceComments;

        // The asset service record is not saved on its own; its notes are written by the
        // CompleteAsync that runs inside this update.
        await UpdateServiceOrderItemAsync(serviceOrderItem);

        await UpdateCheckedTechnicianAsync(
            serviceOrderItemId,
            _orderContext.Employee.FullName,
            _orderContext.ClientLocalTime,
            _orderContext.Employee.Id);
    }

    /// <summary>
    /// Records who checked the item and when, saves, and then tries to start work. Every technician
    /// edit in this class that calls this can therefore move the item out of NotStarted.
    /// </summary>
    public async Task UpdateCheckedTechnicianAsync(int serviceOrderItemId, string checkedByName, DateTime checkedOn, int checkedById)
    {
        var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId);
        serviceOrderItem.CheckedById = checkedById;
        serviceOrderItem.CheckedByName = checkedByName;
        serviceOrderItem.CheckedOn = checkedOn;

        // The save comes before StartWorkAsync, which reloads the item by id and saves again
        // through UpdateServiceOrderItemAsync.
        await _uow.CompleteAsync();
        await StartWorkAsync(serviceOrderItemId);
    }

    public async Task StartWorkAsync(int serviceOrderItemId)
    {
        var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId);
        // Only an item still in NotStarted is moved; any other work status is left alone, so
        // repeated edits do not add more history.
        if (serviceOrderItem.WorkStatus != WorkStatus.NotStarted)
        {
            return;
        }

        var orderStatus = await _uow.ServiceOrderRepository.GetServiceOrderStatusAsync(serviceOrderItem.ServiceOrderId);
        // Work starts only while the parent order is OnSite, Working, Open or Offsite; in any
        // other order status the item stays NotStarted.
        if (orderStatus != ServiceOrderStatus.OnSite
            && orderStatus != ServiceOrderStatus.Working
            && orderStatus != ServiceOrderStatus.Open
            && orderStatus != ServiceOrderStatus.Offsite)
        {
            return;
        }

        // A company with no custom item statuses gets an empty custom status; otherwise the
        // company's title for InProgress is used.
        var customWorkStatus = string.Empty;
        if (await _uow.ServiceOrderItemStatusRepository.AnyOrderItemStatusExistAsync(_orderContext.Company.Id))
        {
            customWorkStatus = await _uow.ServiceOrderItemStatusRepository.GetServiceOrderItemStatusTitleAsync(_orderContext.Company.Id, WorkStatus.InProgress);
        }

        serviceOrderItem.WorkStatus = WorkStatus.InProgress;
        serviceOrderItem.CustomWorkStatus = customWorkStatus;

        await UpdateServiceOrderItemAsync(serviceOrderItem);
        // History is written after the item is saved, with no status name and no explanation, so
        // the history name comes from the company's lookup for InProgress.
        await AddServiceOrderItemStatusToHistoryAsync(serviceOrderItemId, WorkStatus.InProgress, string.Empty, string.Empty);
    }

    public async Task UpdateIsLimitedAsync(int serviceOrderItemId, bool isLimited)
    {
        var orderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId);
        orderItem.IsLimited = isLimited;

        await UpdateServiceOrderItemAsync(orderItem);

        await UpdateCheckedTechnicianAsync(
            serviceOrderItemId,
            _orderContext.Employee.FullName,
            _orderContext.ClientLocalTime,
            _orderContext.Employee.Id);
    }

    /// <summary>
    /// Sets or recomputes the as-found or as-left checklist status, chosen by isAsLeft, then
    /// refreshes the item results and next service and stamps the checking technician.
    /// </summary>
    public async Task<ChecklistResultStatus> UpdateCheckStatusAsync(int serviceOrderItemId, ChecklistResultStatus? newStatus, bool isAsLeft)
    {
        // With the checklist disabled the method reports Passed and writes nothing, not even the
        // technician stamp.
        if (await _uow.ServiceOrderItemTaskRepository.IsChecklistDisabledAsync(serviceOrderItemId))
        {
            return ChecklistResultStatus.Passed;
        }

        var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId);
        // A status given by the caller is stored as-is and returned without looking at the task
        // results.
        if (newStatus.HasValue)
        {
            if (isAsLeft)
            {
                serviceOrderItem.AsLeftCheck = newStatus.Value;
            }
            else
            {
                serviceOrderItem.AsFoundCheck = newStatus.Value;
            }

            await UpdateServiceOrderItemResultsAsync(serviceOrderItem);
            await UpdateCheckedTechnicianAsync(
                serviceOrderItemId,
                _orderContext.Employee.FullName,
                _orderContext.ClientLocalTime,
                _orderContext.Employee.Id);
            return newStatus.Value;
        }

        // With no status given, the stored status for the chosen side and that side's task results
        // are passed to MeasurementUtil.GetCheckResult to get the new value.
        var currentStatus = isAsLeft ? serviceOrderItem.AsLeftCheck : serviceOrderItem.AsFoundCheck;
        var resultViews = await _uow.ServiceOrderItemTaskRepository.GetTaskResultViewsAsync(serviceOrderItemId: serviceOrderItemId, isAsLeft);
        var resultStatus = MeasurementUtil.GetCheckResult(currentStatus, resultViews);

        if (isAsLeft)
        {
            serviceOrderItem.AsLeftCheck = resultStatus;
        }
        else
        {
            serviceOrderItem.AsFoundCheck = resultStatus;
        }

        // Results are refreshed before the technician stamp, so the item's overall result and next
        // service reflect the new check status by the time work may be started.
        await UpdateServiceOrderItemResultsAsync(serviceOrderItem);
        await UpdateCheckedTechnicianAsync(
            serviceOrderItemId,
            _orderContext.Employee.FullName,
            _orderContext.ClientLocalTime,
            _orderContext.Employee.Id);
        return resultStatus;
    }

    /// <summary>
    /// Recomputes one item's results on request. The private overload it calls ignores whether
    /// SetServiceOrderItemResults reported a change and always stamps, saves and recalculates next
    /// service.
    /// </summary>
    public async Task UpdateServiceOrderItemResultsForceAsync(int serviceOrderItemId)
    {
        var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId);
        await UpdateServiceOrderItemResultsAsync(serviceOrderItem);
    }

    /// <summary>
    /// This stamps CompletedOn with the client's local time only when a result exists and no date
    /// is recorded yet, like the batch overload below.
    /// </summary>
    private async Task UpdateServiceOrderItemResultsAsync(ServiceOrderItem serviceOrderItem)
    {
        // The result view is fetched for this single id and applied to the already-loaded entity.
        var itemView = await _uow.ServiceOrderItemRepository.GetServiceOrderItemResultViewAsync(new[] { serviceOrderItem.Id });
        ServiceOrderUtil.SetServiceOrderItemResults(itemView, serviceOrderItem);
        if (serviceOrderItem.ResultStatus != ServiceResultStatus.NotSet && !serviceOrderItem.CompletedOn.HasValue)
        {
            serviceOrderItem.CompletedOn = _orderContext.ClientLocalTime;
        }
        
        await UpdateServiceOrderItemAsync(serviceOrderItem);
        
        // Next service is recalculated after the save; that method loads its own copies of the
        // item and its due views by id.
        await RecalculateOrderItemsNextServiceAsync(new[] { serviceOrderItem.Id });
    }

    /// <summary>
    /// Batch form: all items are saved, which refreshes their audit stamps, but CompletedOn and
    /// next service are only touched for items whose results actually changed.
    /// </summary>
    public async Task UpdateServiceOrderItemResultsAsync(int[] serviceOrderItemIds)
    {
        var serviceOrderItems = await _uow.ServiceOrderItemRepository.GetEntitiesAsync(serviceOrderItemIds);
        var itemViews = await _uow.ServiceOrderItemRepository.GetServiceOrderItemResultViewAsync(serviceOrderItemIds);

        var changedItemIds = new List<int>();
        foreach (var serviceOrderItem in serviceOrderItems)
        {
            // SetServiceOrderItemResults returns whether it changed the item; only those ids go on
            // to the completion stamp and the next-service recalculation.
            var itemChanged = ServiceOrderUtil.SetServiceOrderItemResults(itemViews, serviceOrderItem);
            if (itemChanged)
            {
                changedItemIds.Add(serviceOrderItem.Id);
            }
        }

        if (changedItemIds.Any())
        {
            /* if result is set -> we consider item is completed */
            foreach (var item in serviceOrderItems.Where(item => changedItemIds.Contains(item.Id)))
            {
                // CompletedOn is set only once: an item that already has a completion date keeps
                // it when its result changes again.
                if (item.ResultStatus != ServiceResultStatus.NotSet && !item.CompletedOn.HasValue)
                {
                    item.CompletedOn = _orderContext.ClientLocalTime;
                }
            }
        }
        // The save runs even when no item changed.
        await UpdateServiceOrderItemsAsync(serviceOrderItems);

        if (changedItemIds.Any())
        {
            await RecalculateOrderItemsNextServiceAsync(changedItemIds.ToArray());
        }
    }

    /// <summary>
    /// Single-item wrapper so every update takes the same audit and order-timestamp path.
    /// </summary>
    private async Task UpdateServiceOrderItemAsync(ServiceOrderItem serviceOrderItem)
    {
        await UpdateServiceOrderItemsAsync(new []{serviceOrderItem});
    }

    private async Task UpdateServiceOrderItemsAsync(IEnumerable<ServiceOrderItem> serviceOrderItems)
    {
        // Item audit fields use UTC time and the employee's alias name, while the parent orders
        // below get client local time and the full name.
        var userId = _orderContext.Employee.Id;
        var user = _orderContext.Employee.AliasFullName;
        
        // The sequence is materialized once because it is enumerated twice, for stamping and for
        // collecting order ids.
        var orderItems = serviceOrderItems as ServiceOrderItem[] ?? serviceOrderItems.ToArray();
        foreach (var item in orderItems)
        {
            item.UpdatedOnUtc = DateTime.UtcNow;
            item.UpdatedBy = user;
            item.UpdatedById = userId;
        }
        
        // Items are saved before the orders are touched, so this path makes two separate
        // CompleteAsync calls.
        await _uow.CompleteAsync();

        // Each parent order is updated once even when several of its items were changed, e.g.
        // items of orders 5, 5 and 8 give orders [5, 8].
        var serviceOrderIds = orderItems
            .Select(item => item.ServiceOrderId)
            .Distinct()
            .ToArray();

        await UpdateOrdersLastUpdatedOnAsync(serviceOrderIds);
    }

    private async Task UpdateOrdersLastUpdatedOnAsync(int[] serviceOrderIds)
    {
        // Every order found for the ids gets the same client local time and employee name; an
        // empty id array still reaches CompleteAsync.
        var serviceOrders = await _uow.ServiceOrderRepository.GetEntitiesAsync(serviceOrderIds);
        foreach (var order in serviceOrders)
        {
            order.LastUpdatedOn = _orderContext.ClientLocalTime;
            order.LastUpdatedBy = _orderContext.Employee.FullName;
        }
        
        await _uow.CompleteAsync();
    }

    private async Task AddServiceOrderItemStatusToHistoryAsync(int serviceOrderItemId, WorkStatus statusType, string statusName, string explanation, bool isPasswordReentered = false)
    {
        // The status name is resolved per company from the work status and the given name; if it
        // resolves to blank, no history row is written.
        var serviceOrderItemStatusName = await _uow.ServiceOrderItemStatusRepository.GetServiceOrderItemStatusNameAsync(_orderContext.Company.Id, statusType, statusName);
        if (serviceOrderItemStatusName.IsNullOrWhiteSpace())
        {
            return;
        }

        // The previous status name is read before the new row is added, so it becomes the begin
        // status of this entry.
        var beginStatusName = await _uow.ServiceOrderItemStatusHistoryRepository.GetLastAddedServiceOrderItemStatusNameAsync(serviceOrderItemId);
        var newHistory = ServiceOrderItemStatusHistory.Create(
            _orderContext.ClientLocalTime,
            serviceOrderItemStatusName,
            serviceOrderItemId: serviceOrderItemId,
            employeeId: _orderContext.Employee.Id,
            explanation,
            isPasswordReentered,
            beginStatusName);
        
        _uow.ServiceOrderItemStatusHistoryRepository.Add(newHistory);
        await _uow.CompleteAsync();
    }

    /// <summary>
    /// For items with a scheduled interval, the asset service is updated from the item, and items
    /// on a backward schedule also get their next service date, segment and level recomputed from
    /// the schedule segments.
    /// </summary>
    public async Task RecalculateOrderItemsNextServiceAsync(int[] serviceOrderItemIds)
    {
        var serviceOrderItems = await _uow.ServiceOrderItemRepository.GetEntitiesAsync(serviceOrderItemIds);

        // Due views are queried with the ids of the items that were actually loaded, not the ids
        // passed in.
        var orderItemIds = serviceOrderItems.Select(item => item.Id).ToArray();
        var dueViews = await _uow.ServiceOrderItemRepository.GetAssetServiceRecordDueViewsAsync(orderItemIds);
        
        var serviceScheduleIds  = dueViews.Select(item => item.ServiceScheduleId).Distinct().ToArray();
        // Segments for all schedules involved are loaded in one query and split per schedule in
        // the loop.
        var segmentViews = await _uow.ServiceScheduleSegmentRepository.GetAssetSegmentDueViewsAsync(serviceScheduleIds);

        foreach (var serviceOrderItem in serviceOrderItems)
        {
            // An item with no due view, or whose interval is None, is skipped and its next service
            // stays as it was.
            var dueView = dueViews.FirstOrDefault(item => item.ServiceOrderItemId == serviceOrderItem.Id);
            if (dueView is not null)
            {
                if(dueView.ServiceInterval != ScheduleInterval.None)
                {
                    // The direction is read before UpdateAssetServiceFromOrderItem is called on
                    // the same view, so it reflects the view as loaded.
                    var isForward = dueView.IsForward();
                    ScheduleUtil.UpdateAssetServiceFromOrderItem(dueView);

                    /* recalculate date on backward service */
                    if (!isForward)
                    {
                        var segments = segmentViews.Where(item => item.ServiceScheduleId == dueView.ServiceScheduleId).ToList();
                        var dueRecords = ScheduleUtil.CalculateAssetServiceDueRecords(dueView, segments);
                        // The first calculated due record is used; when there is none,
                        // UpdateNextService receives null date, segment and level code.
                        var nextRecord = dueRecords.FirstOrDefault();
                        serviceOrderItem.UpdateNextService(nextRecord?.NextServiceDate, nextRecord?.SegmentName, nextRecord?.ServiceLevelCode);
                    }
                }
            }
        }

        // Forward-schedule items are not changed on the item itself here; only the call on their
        // due view runs before this save.
        await _uow.CompleteAsync();
    }

    public Task<ServiceOrderStatus> GetServiceOrderStatusAsync(int serviceOrderItemId)
    {
        return _uow.ServiceOrderItemRepository.GetServiceOrderStatusAsync(serviceOrderItemId);
    }
    
    public Task<ServiceOrderStatusView> GetServiceOrderStatusViewAsync(int serviceOrderItemId)
    {
        return _uow.ServiceOrderItemRepository.GetServiceOrderStatusViewAsync(serviceOrderItemId);
    }

    /// <summary>
    /// Copies order and item data onto each item's asset service record, decides the record's
    /// result and dates, and clears records of deleted items.
    /// </summary>
    public async Task UpdateAssetServiceRecordsAsync(int[] serviceOrderItemIds)
    {
        // Null or empty input, or ids that find no views, return without a save.
        if (serviceOrderItemIds is null || serviceOrderItemIds.Empty())
        {
            return;
        }

        var serviceOrderItemViews = await _uow.ServiceOrderItemRepository.GetServiceOrderItemProcessViewsAsync(serviceOrderItemIds);
        if (serviceOrderItemViews.Empty())
        {
            return;
        }

        // The order, its first assigned department and its subcontractor items are all taken from
        // the first view's ServiceOrderId and applied to every item in the batch.
        var serviceOrderId = serviceOrderItemViews.Select(item => item.ServiceOrderId).FirstOrDefault();
        var serviceOrder = await _uow.ServiceOrderRepository.GetVendorServiceOrderProcessViewAsync(serviceOrderId);
        var firstAssignedDepartmentName = await _uow.ServiceOrderAssignmentRepository.GetFirstAssignedDepartmentNameAsync(serviceOrderId);

        var subcontractorViews = await _uow.ServiceOrderItemRepository.GetSubcontractorItemViewsAsync(serviceOrderId);
        // The order counts as having a subcontractor whenever any subcontractor item view exists
        // for it.
        var orderHasSubcontractor = subcontractorViews.Any();

        var serviceOrderItems = serviceOrderItemViews.Where(item => item.WorkStatus != WorkStatus.Deleted);
        foreach (var item in serviceOrderItems)
        {
            var assetServiceRecord = item.AssetServiceRecord;
            assetServiceRecord.ServiceOrderNumber = serviceOrder.ServiceOrderNumber;
            assetServiceRecord.CustomOrderNumber = serviceOrder.CustomOrderNumber;
            assetServiceRecord.OrderItemNumber = item.OrderItemNumber;
            assetServiceRecord.PartsCharge = item.PartsTotal;
            assetServiceRecord.PartsChargeBeforeDiscount = item.PartsTotalBeforeDiscount;
            assetServiceRecord.RepairsCharge = item.RepairsTotal;
            assetServiceRecord.ServiceCharge = item.ServiceTotal;
            
            // Internal orders name the first assigned department as provider and fall back to the
            // vendor company when that name is blank; other orders always use the vendor company.
            if (serviceOrder.Internal)
            {
                assetServiceRecord.ProviderCompany = !string.IsNullOrWhiteSpace(firstAssignedDepartmentName)
                    ? firstAssignedDepartmentName
                    : serviceOrder.VendorCompanyName;
            }
            else
            {
                assetServiceRecord.ProviderCompany = serviceOrder.VendorCompanyName;
            }

            // The provider phone is only overwritten with a non-blank vendor phone, so an existing
            // phone survives a blank one.
            if (!string.IsNullOrWhiteSpace(serviceOrder.VendorPhone))
            {
                assetServiceRecord.ProviderPhone = serviceOrder.VendorPhone;
            }

            assetServiceRecord.ProviderTechnician = item.CompletedByName;
            assetServiceRecord.ServiceLevel = item.ServiceLevel;
            assetServiceRecord.ServiceLevelCode = item.ServiceLevelCode;
            // Service notes are replaced with the item's comments here, which matches the copy
            // made by the comment-editing methods.
            assetServiceRecord.ServiceNotes = item.ServiceComments;
            
            assetServiceRecord.CompleteFromOrderItem(
                item.ResultStatus,
                item.AsFoundResult,
                item.AsLeftResult,
                item.CompletedOn);

            // A record with a result takes the item's next service; otherwise, when the order has
            // a subcontractor, the subcontractor data is used to complete it.
            if (assetServiceRecord.HasResult)
            {
                assetServiceRecord.UpdateNextService(item.NextServiceDate, item.NextServiceLevel, item.NextServiceLevelCode);
            }
            else if (orderHasSubcontractor)
            {
                ServiceOrderUtil.CompleteFromSubcontractor(assetServiceRecord, subcontractorViews);
            }

            // Example: a Completed item with result NotSet on an order with no subcontractor gives
            // noResult true, so the next block runs even if the record reports a result. The
            // record is marked NA__INCOMPLETE__ESCALATED and its service date becomes CompletedOn
            // when that is set.
            var noResult = item.ResultStatus is ServiceResultStatus.NotSet && !orderHasSubcontractor;
            if ((!assetServiceRecord.HasResult || noResult) && item.WorkStatus == WorkStatus.Completed)
            {
                if (item.CompletedOn.HasValue)
                {
                    assetServiceRecord.ServiceDate = item.CompletedOn;
                }
                assetServiceRecord.ResultStatus = AssetServiceResultStatus.NA__INCOMPLETE__ESCALATED;
                assetServiceRecord.UpdateNextService(item.NextServiceDate, item.NextServiceLevel, item.NextServiceLevelCode);
            }

            // Any record still without a service date after the steps above gets the client's
            // local time, so every non-deleted record ends with a date.
            if (!assetServiceRecord.ServiceDate.HasValue)
            {
                assetServiceRecord.ServiceDate = _orderContext.ClientLocalTime;
            }
        }

        // Deleted items keep their record but lose due date, service date, next service and result
        // statuses.
        var notMatchedItems = serviceOrderItemViews.Where(item => item.WorkStatus == WorkStatus.Deleted);
        foreach (var item in notMatchedItems)
        {
            var assetServiceRecord = item.AssetServiceRecord;
            assetServiceRecord.DueDate = null;
            assetServiceRecord.ServiceDate = null;
            assetServiceRecord.ResetNextService();
            assetServiceRecord.ResetResultStatuses();
        }

        await _uow.CompleteAsync();
    }

    /// <summary>
    /// Expands the agreement's assets to their system ids, takes the last service record of each,
    /// and completes each one as NA__INCOMPLETE__ESCALATED with the order's completion date.
    /// </summary>
    public async Task UpdateAgreementAssetServiceRecordsAsync(int serviceOrderId, int serviceAgreementId)
    {
        var agreementAssetIds = await _uow.ServiceAgreementItemRepository.GetAgreementAssetIdsAsync(
            serviceAgreementId);
        var assetSystemIds = await _uow.AssetSystemComponentRepository.GetAssetSystemIdsAsync(
            agreementAssetIds);
        
        var serviceOrderCompletedOn = await _uow.ServiceOrderRepository
            .GetCompletedOnAsync(serviceOrderId);
        
        var records = await _uow.AssetServiceRecordRepository.GetLastByAssetIdsAsync(assetSystemIds);
        foreach (var record in records)
        {
            // The same escalated status is passed as the overall, as-found and as-left result.
            record.CompleteFromOrderItem(ServiceResultStatus.NA__INCOMPLETE__ESCALATED, ServiceResultStatus.NA__INCOMPLETE__ESCALATED, ServiceResultStatus.NA__INCOMPLETE__ESCALATED, serviceOrderCompletedOn);
        }

        await _uow.CompleteAsync();
    }
    
    /// <summary>
    /// Single-id form of the batch price recalculation below, so one PriceChangedEvent is still
    /// published for the item's order.
    /// </summary>
    public async Task RecalculateOrderItemPricesAsync(int serviceOrderItemId)
    {
        await RecalculateOrderItemPricesAsync(new[]{ serviceOrderItemId });
    }

    public async Task RecalculateOrderItemPricesAsync(int[] serviceOrderItemIds)
    {
        var serviceOrderItems = await _uow.ServiceOrderItemRepository.GetEntitiesAsync(serviceOrderItemIds);
        // When no items are found the method returns before saving, and no price event is
        // published.
        if (serviceOrderItems.Empty())
        {
            return;
        }
        
        // Task and part views are loaded for all requested ids at once; the calculation picks out
        // each item's rows by its Id.
        var itemTaskViews = await _uow.ServiceOrderItemTaskRepository.GetServiceOrderItemTaskViewByItemAsync(serviceOrderItemIds);
        var partViews = await _uow.ServiceOrderItemPartRepository.GetServiceOrderItemPartViewsByItemAsync(serviceOrderItemIds);

        var serviceOrderIds = serviceOrderItems.Select(item => item.ServiceOrderId).Distinct().ToArray();
        foreach (var orderItem in serviceOrderItems)
        {
            // The totals are copied to locals because C# cannot pass properties by ref; the helper
            // reads and replaces these values, taking the override values into account.
            decimal? serviceTotal = orderItem.ServiceTotal;
            decimal? partsTotal = orderItem.PartsTotal;
            decimal? partsTotalBeforeDiscount = orderItem.PartsTotalBeforeDiscount;
            decimal? repairsTotal = orderItem.RepairsTotal;

            Sydabex.Core.Lib.Utils.ServiceOrderUtil.RecalculateServiceOrderItemPrices(
                itemTaskViews,
                partViews,
                orderItem.Id,
                orderItem.OverrideServiceTotal,
                orderItem.OverridePartsTotal,
                orderItem.OverrideRepairsTotal,
                ref serviceTotal,
                ref partsTotal,
                ref partsTotalBeforeDiscount,
                ref repairsTotal);

            // Results are written back only after the call, so each total keeps its old value if
            // the helper leaves it unchanged.
            orderItem.ServiceTotal = serviceTotal;
            orderItem.PartsTotal = partsTotal;
            orderItem.PartsTotalBeforeDiscount = partsTotalBeforeDiscount;
            orderItem.RepairsTotal = repairsTotal;
        }

        await UpdateServiceOrderItemsAsync(serviceOrderItems);
        
        // Events are published after the save, one for each distinct order, e.g. three items
        // across orders 5 and 8 publish two events.
        foreach(var serviceOrderId in serviceOrderIds)
        {
            await _mediator.Publish(new PriceChangedEvent(serviceOrderId));
        }
    }

    /// <summary>
    /// Restores deleted items and their asset service records in one save; it calls CompleteAsync
    /// directly, so no audit stamps or order timestamps are set.
    /// </summary>
    public async Task UndeleteAsync(int[] serviceOrderItemIds)
    {
        var serviceOrderItems = await _uow.ServiceOrderItemRepository.GetEntitiesAsync(serviceOrderItemIds);
        foreach (var item in serviceOrderItems)
        {
            item.SetNotDeleted();
        }

        // Record ids come from the loaded items, so only records linked to items that were found
        // are restored.
        var assetServiceRecordIds = serviceOrderItems
            .Select(item => item.AssetServiceRecordId)
            .ToList();

        var assetServiceRecords =
            await _uow.AssetServiceRecordRepository.GetEntitiesAsync(assetServiceRecordIds.ToArray());
        foreach (var assetServiceRecord in assetServiceRecords)
        {
            assetServiceRecord.SetNotDeleted();
        }

        await _uow.CompleteAsync();
    }

    /// <summary>
    /// For serial number, asset tag and asset user, a blank change field pulls the asset's current
    /// value onto the record, and a filled one pushes the change onto the asset and sets its change
    /// reason. Returns true when any asset field was changed.
    /// </summary>
    public async Task<bool> UpdateAssetChangedFieldsAsync(int[] serviceOrderItemIds)
    {
        if (serviceOrderItemIds is null || serviceOrderItemIds.Empty())
        {
            return false;
        }

        // Deleted items are not filtered out here, unlike UpdateAssetServiceRecordsAsync.
        var serviceOrderItemViews = await _uow.ServiceOrderItemRepository.GetServiceOrderItemProcessViewsAsync(serviceOrderItemIds);
        if (serviceOrderItemViews.Empty())
        {
            return false;
        }

        var isChanged = false;
        foreach (var view in serviceOrderItemViews)
        {
            var assetServiceRecord = view.AssetServiceRecord;
            var asset = view.AssetServiceRecord.Asset;

            if(string.IsNullOrWhiteSpace(assetServiceRecord.SerialNumberChange))
            {
                assetServiceRecord.SerialNumber = asset.SerialNumber;
            }
            else
            {
                // Example: a record with SerialNumberChange "B-2" sets the asset's serial number
                // to "B-2" and makes the method return true; the record's own SerialNumber is not
                // set in this branch.
                asset.SerialNumber = assetServiceRecord.SerialNumberChange;
                // The change reason is formatted with the record's custom order number; the same
                // reason text is set by each changed field, so the last write leaves the same
                // value.
                asset.LastSystemChangeReason = string.Format(ServiceOrderCommon.Resources.Message.EntityChangeLogs_OrderCompleteReason, view.AssetServiceRecord.CustomOrderNumber);
                isChanged = true;
            }

            if(string.IsNullOrWhiteSpace(assetServiceRecord.AssetTagChange))
            {
                assetServiceRecord.AssetTag = asset.AssetTag;
            }
            else
            {
                asset.AssetTag = assetServiceRecord.AssetTagChange;
                asset.LastSystemChangeReason = string.Format(ServiceOrderCommon.Resources.Message.EntityChangeLogs_OrderCompleteReason, view.AssetServiceRecord.CustomOrderNumber);
                isChanged = true;
            }
            
            if(string.IsNullOrWhiteSpace(assetServiceRecord.AssetUserChange))
            {
                assetServiceRecord.AssetUser = asset.AssetUser;
            }
            else
            {
                asset.AssetUser = assetServiceRecord.AssetUserChange;
                asset.LastSystemChangeReason = string.Format(ServiceOrderCommon.Resources.Message.EntityChangeLogs_OrderCompleteReason, view.AssetServiceRecord.CustomOrderNumber);
                isChanged = true;
            }
        }

        // The save runs even when nothing changed, since records may still have pulled values from
        // their assets.
        await _uow.CompleteAsync();

        return isChanged;
    }

    public async Task UpdateAssetServiceLevelAsync(int[] assetServiceRecordIds)
    {
        if (assetServiceRecordIds.Empty())
        {
            return;
        }

        var serviceOrderItems = await _uow.ServiceOrderItemRepository
            .GetOriginalWithAsrAsync(assetServiceRecordIds);

        var statusChangedIds = new List<int>();
        foreach(var serviceOrderItem in serviceOrderItems)
        {
            serviceOrderItem.AssetServiceRecord.ServiceLevel = serviceOrderItem.ServiceLevel;
            serviceOrderItem.AssetServiceRecord.ServiceLevelCode = serviceOrderItem.ServiceLevelCode;

            if(serviceOrderItem.WorkStatus == WorkStatus.ToDo)
            {
                serviceOrderItem.WorkStatus = WorkStatus.NotStarted;
                statusChangedIds.Add(serviceOrderItem.Id);
            }
        }
        // Entities are saved before history is added, and the history call runs even when no
        // status changed.
        await _uow.CompleteAsync();

        await _uow.ServiceOrderItemStatusHistoryRepository.AddHistoryRecordsAsync(   
            statusChangedIds.SelectUniqueAsArray(item => item),
            WorkStatus.ToDo.ToText(),
            WorkStatus.NotStarted.ToText(),
            _orderContext.ClientLocalTime,
            _orderContext.Employee.Id);
    }

    /// <summary>
    /// Sets only the agreement and leaves ServiceAgreementItemId as it was; unlike the comment
    /// edits, this does not stamp a checking technician or start work.
    /// </summary>
    public async Task UpdateAgreementAsync(int serviceOrderItemId, int? serviceAgreementId)
    {
        var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId);
        serviceOrderItem.ServiceAgreementId = serviceAgreementId;

        await UpdateServiceOrderItemAsync(serviceOrderItem);
    }

    /// <summary>
    /// Sets both the agreement and the agreement item, so passing null for either clears it.
    /// </summary>
    public async Task UpdateAgreementAsync(int serviceOrderItemId, int? serviceAgreementId, int? serviceAgreementItemId)
    {
        var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId);
        serviceOrderItem.ServiceAgreementId = serviceAgreementId;
        serviceOrderItem.ServiceAgreementItemId = serviceAgreementItemId;

        await UpdateServiceOrderItemAsync(serviceOrderItem);
    }

    /// <summary>
    /// Checklists moved to Template Forms by serviceOrderItem
    /// </summary>
    public async Task CreateNewOrderItemFormAsync(int serviceOrderItemId)
    {
        // The order of steps matters: measurement forms and item fields are created before the
        // tool records, and only then is the item moved to NotStarted.
        var serviceOrderItemIds = new[] {serviceOrderItemId};

        /* create forms */
        await _measurementInitService.CreateMeasurementFormsAsync(serviceOrderItemIds);

        await CreateOrderItemFieldsAsync(serviceOrderItemIds);

        // Tool service records are made for the item's single asset service record.
        var assetServiceRecordId = await _uow.ServiceOrderItemRepository.GetAssetServiceRecordIdAsync(serviceOrderItemId);
        var assetServiceRecordIds = new int[] { assetServiceRecordId };
        await TrySetToolServiceRecordsAsync(assetServiceRecordIds);

        var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId);
        serviceOrderItem.WorkStatus = WorkStatus.NotStarted;
        await _uow.CompleteAsync();

        await _uow.ServiceOrderItemStatusHistoryRepository.AddHistoryRecordsAsync(serviceOrderItemIds,
            WorkStatus.ToDo.ToText(),
            WorkStatus.NotStarted.ToText(),
            _orderContext.ClientLocalTime,
            _orderContext.Employee.Id);
    }

    public async Task CreateOrderItemFieldsAsync(int[] serviceOrderItemIds)
    {
        // Fields are parsed from the task name of every loaded task except hidden, unselected or
        // blank-named ones.
        var orderItemTasks = await _uow.ServiceOrderItemTaskRepository.GetServiceOrderItemTaskByItemsAsync(serviceOrderItemIds, false);
        foreach (var item in orderItemTasks)
        {
            if (item.HideFromChecklist || item.Availability == ServiceTaskAvailability.Unselected || item.TaskName.IsNullOrWhiteSpace()) continue;

            // Each field found by the parser in the task name becomes one ServiceOrderItemField
            // with the parsed name, template and type.
            var parser = new ServiceOrderItemFieldParser(item.TaskName);
            var parsedFields = parser.Parse();

            foreach(var field in parsedFields)
            {
                var newField = new ServiceOrderItemField()
                {
                    Name = field.Name,
                    ServiceOrderItemTask = item,
                    Template = field.Template,
                    Type = field.Type
                };

                _uow.ServiceOrderItemFieldRepository.Add(newField);
            }
        }

       // All new fields for every task are saved in one CompleteAsync.
       await _uow.CompleteAsync();
    }

    public async Task TrySetToolServiceRecordsAsync(int[] assetServiceRecordIds)
    {
        var updateViews = await _uow.ToolServiceRecordRepository.GetToolServiceUpdateViewsAsync(assetServiceRecordIds);

        // load only calibration tools with calibration data
        var calibrationViews = updateViews
            .Where(item => item.IsCalibrationLevel)
            .Where(item => item.AsLeftBatchId.HasValue)
            .ToList();
        
        // When no view qualifies the method returns without calling CompleteAsync.
        if (calibrationViews.Empty())
        {
            return;
        }

        var newToolServiceRecords = new List<ToolServiceRecord>();
        foreach (var toolView in calibrationViews)
        {
            // A record is made only for a view without an existing tool service record, and only
            // once per asset service record and tool pair. Example: two views for tool 4 on record
            // 10, both without a record id, add one ToolServiceRecord.
            if (!toolView.ToolServiceRecordId.HasValue && !newToolServiceRecords.Any(item => 
                item.AssetServiceRecordId == toolView.AssetServiceRecordId 
                && item.ToolId == toolView.ToolId))
            {
                var newToolServiceRecord = new ToolServiceRecord
                {
                    ToolId = toolView.ToolId,
                    AssetServiceRecordId = toolView.AssetServiceRecordId
                };
                
                _uow.ToolServiceRecordRepository.Add(newToolServiceRecord);
                newToolServiceRecords.Add(newToolServiceRecord);
            }
        }

        await _uow.CompleteAsync();
    }
    
    /// <summary>
    /// Replaces, rather than appends, the item's service comments and the record's service notes,
    /// then stamps the checking technician, which can start work.
    /// </summary>
    public async Task UpdateServiceCommentsAsync(int serviceOrderItemId, string serviceComments)
    {
        var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId);
        var assetServiceRecord = await _uow.AssetServiceRecordRepository.FindAsync(serviceOrderItem.AssetServiceRecordId);

        serviceOrderItem.ServiceComments = serviceComments;
        assetServiceRecord.ServiceNotes = serviceComments;

        await UpdateServiceOrderItemAsync(serviceOrderItem);
        
        await UpdateCheckedTechnicianAsync(
            serviceOrderItemId,
            _orderContext.Employee.FullName,
            _orderContext.ClientLocalTime,
            _orderContext.Employee.Id);
    }

    public async Task UpdatePrivateCommentsAsync(int serviceOrderItemId, string privateComments)
    {
        var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId);
        // A missing item returns without a save; the comment methods before this one read the item
        // without a null check.
        if (serviceOrderItem == null)
        {
            return;
        }
        // Private comments stay on the item and are not copied to the asset service record.
        serviceOrderItem.PrivateComments = privateComments;

        await UpdateServiceOrderItemAsync(serviceOrderItem);

        await UpdateCheckedTechnicianAsync(
            serviceOrderItemId,
            _orderContext.Employee.FullName,
            _orderContext.ClientLocalTime,
            _orderContext.Employee.Id);
    }

    /// <summary>
    /// Client notes are saved with the usual audit and order stamps but, unlike the other comment
    /// edits, do not stamp a checking technician or start work.
    /// </summary>
    public async Task UpdateClientNotesAsync(int serviceOrderItemId, string clientNotes)
    {
        var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId);
        if (serviceOrderItem == null)
        {
            return;
        }
        serviceOrderItem.ClientNotes = clientNotes;
        await UpdateServiceOrderItemAsync(serviceOrderItem);
    }
}
