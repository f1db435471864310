/*
 * Reads and changes service order items through a unit of work: each write loads the entity from
 * the repository, changes fields, commits with CompleteAsync and then publishes events, so event
 * handlers run after the change is saved. Current company, employee and client local time come
 * from the context and are used for scoping and audit stamps. Work-status changes (resume,
 * complete, delay, withdraw, lock) first pass the company authorization filter in
 * GetAllowedServiceOrderItemIdsAsync, then save through the private UpdateServiceOrderItemAsync,
 * which stamps the updater and publishes UpdatedEvent. Price overrides commit the override and
 * then hand recalculation to the shared order item service. The navigation view is built in memory
 * by locating the current item in ordered id lists and taking its neighbours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Authorize.Enums;
using Sydabex.Core.Lib.Authorize.Factories;
using Sydabex.Core.Lib.Authorize.Models;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Events;
using Sydabex.Core.Exceptions;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Views;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Views.Levels;
using Sydabex.Data.Views.OrderItems;
using Sydabex.Data.Views.OrderItems.OrderItemTasks;
using Sydabex.Data.Views.Orders;
using Sydabex.Data.Views.Orders.Items;
using Sydabex.Data.Views.AssetServiceRecords;
using Sydabex.Entities.Orders;
using Sydabex.Localization.Properties;
using Sydabex.Services.Events.OrderItems;
using Sydabex.Services.Extensions;
using Sydabex.Services.Services.Orders.Interfaces;
using IServiceOrderItemService = ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces.IServiceOrderItemService;

namespace Sydabex.Services.Services.Orders
{
    internal sealed class OrderItemService : IOrderItemService
    {
        /// <summary>
        /// Supplies the current company id, the employee id and names, and the client local time
        /// used in scoping queries and in completed, locked, checked and updated stamps.
        /// </summary>
        private readonly ISydabexContext _sydabexContext;
        private readonly IEventPublisher _eventPublisher;
        private readonly IUnitOfWork _uow;
        /// <summary>
        /// Shared order item service that owns the checked-technician update and price
        /// recalculation; called only after this class has committed its own changes.
        /// </summary>
        private readonly IServiceOrderItemService _commonOrderItemService;



        public OrderItemService(
            ISydabexContext sydabexContext,
            IEventPublisher eventPublisher,
            IServiceOrderItemService commonOrderItemService,
            IUnitOfWork uow)
        {
            _sydabexContext = sydabexContext;
            _eventPublisher = eventPublisher;
            _commonOrderItemService = commonOrderItemService;
            _uow = uow;
        }

        #region ServiceOrderItemViewsAsync/Navigation

        /// <summary>
        /// Builds previous and next links two ways: among the non-deleted items of the same order,
        /// and across "fulfilled" items completed by the same employee in orders in DataReview or
        /// ReadyForInvoice status. For each neighbour it also returns the ids of its AsFound and
        /// AsLeft measurement batches.
        /// </summary>
        public async Task<ItemNavigationView> GetServiceOrderItemNavigationViewAsync(int serviceOrderItemId)
        {
            var serviceOrderView = await _uow.ServiceOrderItemRepository
                .Source
                .Where(serviceOrderItem => serviceOrderItem.Id == serviceOrderItemId)
                .Select(serviceOrderItem => new
                {
                    serviceOrderItem.ServiceOrderId,
                    serviceOrderItem.CompletedById
                })
                .FirstOrDefaultAsync();

            // An unknown item id gives an empty view instead of an error.
            if (serviceOrderView is null)
                return new ItemNavigationView();

            // This query has no ordering clause, so previous and next within the order follow the
            // order in which the query returns the items.
            var measurementForms = await _uow.ServiceOrderItemRepository.Source
                .Where(item => item.ServiceOrderId == serviceOrderView.ServiceOrderId)
                .Where(item => !item.IsDeleted)
                .Select(item => new
                {
                    ServiceOrderItemId = item.Id,
                    MeasurementForms = item.MeasurementBatches
                        .Select(mBatch => new
                        {
                            mBatch.BatchType,
                            MeasurementBatchId = mBatch.Id
                        })
                        .ToList()
                })
                .ToListAsync();

            // Reached when the order has no non-deleted items, for example when the requested item
            // and all of its siblings are deleted.
            if (!measurementForms.Any())
                throw new BusinessException(Resources.Sydabex_ServiceOrder_ServiceOrderItemNotFound);

            // Cross-order list: only items whose CompletedById matches the current item's, ordered
            // by the creation time of their order. If the current item has no completer, the
            // non-null check makes this list empty and every "fulfilled" or "order" neighbour
            // below ends up null.
            var fulfilledItems = await _uow.ServiceOrderItemRepository.Source
                .Where(item => item.ServiceOrder.OrderStatus == ServiceOrderStatus.DataReview ||
                               item.ServiceOrder.OrderStatus == ServiceOrderStatus.ReadyForInvoice)
                .Where(item => item.CompletedById != null &&
                               item.CompletedById == serviceOrderView.CompletedById)
                .Where(item => !item.IsDeleted)
                .OrderBy(item => item.ServiceOrder.CreatedOnUtc)
                .Select(item => new
                {
                    ServiceOrderItemId = item.Id,
                    MeasurementForms = item.MeasurementBatches
                        .Select(mBatch => new
                        {
                            mBatch.BatchType,
                            MeasurementBatchId = mBatch.Id
                        })
                        .ToList()
                })
                .ToListAsync();

            var fulfilledOrderItemIds = fulfilledItems
                .Select(item => item.ServiceOrderItemId)
                .ToArray();

            var serviceOrderItemIds = measurementForms
                .Select(item => item.ServiceOrderItemId)
                .ToArray();

            // SkipWhile drops everything up to the current id and Skip(1) drops the current id
            // itself, so the first remaining element is the next one. Example: ids [5, 9, 12] with
            // current 9 give 12; with current 12 nothing remains and FirstOrDefault gives 0, which
            // later becomes null.
            var nextOrderItemId = fulfilledOrderItemIds
                .SkipWhile(item => !item.Equals(serviceOrderItemId)).Skip(1)
                .FirstOrDefault();

            // The ?. turns a missing neighbour into null, but a neighbour without a batch of this
            // type gives 0 from the inner FirstOrDefault. Batch-id fields therefore use null for
            // "no neighbour" and 0 for "neighbour without this batch type", and they are passed to
            // the view without the 0-to-null mapping used for item ids.
            var nextOrderAsFoundMeasurementBatchId = fulfilledItems
                .SkipWhile(item => !item.ServiceOrderItemId.Equals(serviceOrderItemId)).Skip(1)
                .FirstOrDefault()?
                .MeasurementForms
                .Where(item => item.BatchType == MeasurementBatchType.AsFound)
                .Select(item => item.MeasurementBatchId)
                .FirstOrDefault();

            var nextOrderAsLeftMeasurementBatchId = fulfilledItems
                .SkipWhile(item => !item.ServiceOrderItemId.Equals(serviceOrderItemId)).Skip(1)
                .FirstOrDefault()?
                .MeasurementForms
                .Where(item => item.BatchType == MeasurementBatchType.AsLeft)
                .Select(item => item.MeasurementBatchId)
                .FirstOrDefault();

            // TakeWhile keeps the ids before the current one and LastOrDefault takes the closest.
            // Example: [5, 9, 12] with current 9 gives 5; with current 5 the prefix is empty and
            // the result is 0, shown as null.
            var previousFulfilledOrderItemId = fulfilledOrderItemIds
                .TakeWhile(item => !item.Equals(serviceOrderItemId))
                .LastOrDefault();

            var previousOrderAsFoundMeasurementBatchId = fulfilledItems
                .TakeWhile(item => !item.ServiceOrderItemId.Equals(serviceOrderItemId))
                .LastOrDefault()?
                .MeasurementForms
                .Where(item => item.BatchType == MeasurementBatchType.AsFound)
                .Select(item => item.MeasurementBatchId)
                .FirstOrDefault();

            var previousOrderAsLeftMeasurementBatchId = fulfilledItems
                .TakeWhile(item => !item.ServiceOrderItemId.Equals(serviceOrderItemId))
                .LastOrDefault()?
                .MeasurementForms
                .Where(item => item.BatchType == MeasurementBatchType.AsLeft)
                .Select(item => item.MeasurementBatchId)
                .FirstOrDefault();

            // Same neighbour lookup as above, applied to the items of the current order instead of
            // the fulfilled list.
            var nextOrderItemIdInOrder = serviceOrderItemIds
                .SkipWhile(item => !item.Equals(serviceOrderItemId)).Skip(1)
                .FirstOrDefault();

            var nextItemAsFoundMeasurementBatchId = measurementForms
                .SkipWhile(item => !item.ServiceOrderItemId.Equals(serviceOrderItemId)).Skip(1)
                .FirstOrDefault()?
                .MeasurementForms
                .Where(item => item.BatchType == MeasurementBatchType.AsFound)
                .Select(item => item.MeasurementBatchId)
                .FirstOrDefault();

            var nextItemAsLeftMeasurementBatchId = measurementForms
                .SkipWhile(item => !item.ServiceOrderItemId.Equals(serviceOrderItemId)).Skip(1)
                .FirstOrDefault()?
                .MeasurementForms
                .Where(item => item.BatchType == MeasurementBatchType.AsLeft)
                .Select(item => item.MeasurementBatchId)
                .FirstOrDefault();

            var previousOrderItemIdInOrder = serviceOrderItemIds
                .TakeWhile(item => !item.Equals(serviceOrderItemId))
                .LastOrDefault();

            var previousItemAsFoundMeasurementBatchId = measurementForms
                .TakeWhile(item => !item.ServiceOrderItemId.Equals(serviceOrderItemId))
                .LastOrDefault()?
                .MeasurementForms
                .Where(item => item.BatchType == MeasurementBatchType.AsFound)
                .Select(item => item.MeasurementBatchId)
                .FirstOrDefault();

            var previousItemAsLeftMeasurementBatchId = measurementForms
                .TakeWhile(item=> !item.ServiceOrderItemId.Equals(serviceOrderItemId))
                .LastOrDefault()?
                .MeasurementForms
                .Where(item => item.BatchType == MeasurementBatchType.AsLeft)
                .Select(item => item.MeasurementBatchId)
                .FirstOrDefault();

            // IndexOf returns -1 when the current item is not among the non-deleted items of its
            // order, for example when it is itself deleted, and CurrentItemNumber then stays null.
            // Otherwise the number is 1-based: index 2 gives item number 3.
            var currentItemIndex = Array.IndexOf(serviceOrderItemIds, serviceOrderItemId);

            // Item-id neighbours use 0 to mean "none" and are mapped to null here. ItemsCount
            // counts only the non-deleted items of the order.
            return new ItemNavigationView {
                ItemsCount = serviceOrderItemIds.Length,
                CurrentItemNumber = currentItemIndex != -1
                    ? currentItemIndex + 1
                    : null,
                PreviousFulfilledOrderItemId = previousFulfilledOrderItemId != 0
                    ? previousFulfilledOrderItemId
                    : null,
                PreviousOrderAsFoundMeasurementBatchId = previousOrderAsFoundMeasurementBatchId,
                PreviousOrderAsLeftMeasurementBatchId = previousOrderAsLeftMeasurementBatchId,
                NextOrderAsFoundMeasurementBatchId = nextOrderAsFoundMeasurementBatchId,
                NextOrderAsLeftMeasurementBatchId = nextOrderAsLeftMeasurementBatchId,
                PreviousItemAsFoundMeasurementBatchId = previousItemAsFoundMeasurementBatchId,
                PreviousItemAsLeftMeasurementBatchId = previousItemAsLeftMeasurementBatchId,
                NextItemAsFoundMeasurementBatchId = nextItemAsFoundMeasurementBatchId,
                NextItemAsLeftMeasurementBatchId = nextItemAsLeftMeasurementBatchId,

                NextFulfilledOrderItemId = nextOrderItemId != 0
                    ? nextOrderItemId
                    : null,
                PreviousOrderItemId = previousOrderItemIdInOrder != 0
                    ? previousOrderItemIdInOrder
                    : null,
                NextOrderItemId = nextOrderItemIdInOrder != 0
                    ? nextOrderItemIdInOrder
                    : null
            };
        }

        /// <summary>
        /// The search is limited to the company of the current context.
        /// </summary>
        public async Task<ServiceOrderItemSearchView> GetServiceOrderItemSearchViewAsync(string searchString)
        {
            var companyId = _sydabexContext.CompanyId;

            return await _uow.ServiceOrderItemRepository.GetServiceOrderItemSearchViewAsync(companyId, searchString);
        }

        /// <summary>
        /// Throws when the order has no items. When GetViewBySequentialNumber yields a view whose
        /// OrderItemId is 0, a fresh view with a null OrderItemId is returned instead.
        /// </summary>
        public async Task<ServiceOrderItemNavigationView> GetServiceOrderItemNavigationViewBySequentialNumberAsync(
            int serviceOrderId, int sequentialNumber)
        {
            var serviceOrderItemViews = await _uow.ServiceOrderItemRepository.GetServiceOrderItemNavigationViewsAsync(serviceOrderId);

            if (!serviceOrderItemViews.Any())
                throw new BusinessException(Resources.Sydabex_ServiceOrder_Does_Not_Contain_Items);

            var serviceOrderItemView = serviceOrderItemViews.GetViewBySequentialNumber(sequentialNumber);

            return serviceOrderItemView.OrderItemId != 0
                ? serviceOrderItemView
                : new ServiceOrderItemNavigationView { OrderItemId = null };
        }

        /// <summary>
        /// A null date skips validation and clears NextServiceDate. A non-null date must pass
        /// IsValidDateTime before anything is loaded or saved.
        /// </summary>
        public async Task UpdateNextServiceDateAsync(int serviceOrderItemId, DateTime? nextServiceDate)
        {
            // Note: It makes sense to validate here before touching the database.
            if (nextServiceDate.HasValue)
            {
                var validDateTime = nextServiceDate.Value.IsValidDateTime();
                if (!validDateTime) throw new BusinessException(Resources.AssetManager_Tool_List_NextServiceDateNotValid);
            }

            var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId, false);

            serviceOrderItem.NextServiceDate = nextServiceDate;

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Stores the service level name and code exactly as given, with no validation, and
        /// commits.
        /// </summary>
        public async Task UpdateNextServiceTaskAsync(int serviceOrderItemId, string nextService, string nextServiceLevelCode)
        {
            var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId, false);

            serviceOrderItem.NextServiceLevel = nextService;
            serviceOrderItem.NextServiceLevelCode = nextServiceLevelCode;

            await _uow.CompleteAsync();
        }

        public Task<bool> IsInternalOrderAsync(int serviceOrderItemId)
        {
            return _uow.ServiceOrderItemRepository.IsInternalOrderAsync(serviceOrderItemId);
        }

        /// <summary>
        /// Sets the completion date and, when the date is cleared, also resets the asset service
        /// record's next service. Both entities are saved in one commit before the result-changed
        /// event is published.
        /// </summary>
        public async Task<AssetNextServiceView> UpdateCompletedOnAsync(int serviceOrderItemId, DateTime? completedOn)
        {
            var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId, false);
            var assetServiceRecord = await _uow.AssetServiceRecordRepository.FindAsync(serviceOrderItem.AssetServiceRecordId, false);

            serviceOrderItem.CompletedOn = completedOn;
            if (!completedOn.HasValue)
                assetServiceRecord.ResetNextService();

            await _uow.CompleteAsync();

            // Published only after the commit, so handlers read the saved completion date. The
            // view returned below is queried after this point and reflects whatever the handlers
            // have changed by then.
            await _eventPublisher.PublishAsync(new OrderItemResultChangedEvent(new[] {serviceOrderItemId}));

            return await _uow.AssetServiceRecordRepository.GetAssetNextServiceViewAsync(assetServiceRecord.Id);
        }

        /// <summary>
        /// Same pattern as UpdateNextServiceDateAsync: validate a non-null date first, then store
        /// it, with null clearing ReceivedOn.
        /// </summary>
        public async Task UpdateReceivedDateAsync(int serviceOrderItemId, DateTime? receivedDate)
        {
            // Note: It makes sense to validate here before touching the database.
            if (receivedDate.HasValue)
            {
                var validDateTime = receivedDate.Value.IsValidDateTime();
                if (!validDateTime) throw new BusinessException(Resources.AssetManager_Tool_List_ReceivedDateNotValid);
            }

            var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId, false);

            serviceOrderItem.ReceivedOn = receivedDate;

            await _uow.CompleteAsync();
        }

        public async Task<int?> GetServiceLevelIdByItemAsync(int serviceOrderItemId)
            => await _uow.ServiceOrderItemRepository.GetServiceLevelIdByItem(serviceOrderItemId);
        #endregion

        #region Fulfillment/Data Review
        public async Task UpdateDocumentNumberAsync(int serviceOrderItemId, string documentNumber)
        {
            var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId, false);

            serviceOrderItem.DocumentNumber = documentNumber;

            await _uow.CompleteAsync();
        }

        public async Task<FulfilmentChecklistView> GetFulfilmentChecklistViewAsync(int serviceOrderItemId)
            => await _uow.ServiceOrderItemRepository.GetFulfilmentChecklistViewAsync(serviceOrderItemId);

        public async Task<FulfilmentLabelsReportsView> GetFulfilmentLabelsReportsViewAsync(int serviceOrderItemId)
            => await _uow.ServiceOrderItemRepository.GetFulfilmentLabelsReportsViewAsync(serviceOrderItemId, _sydabexContext.CompanyId);

        /// <summary>
        /// Resolves the field to its owning item, loads that item and passes its id to the shared
        /// service, which performs the checked-technician update.
        /// </summary>
        public async Task UpdateCheckedTechnicianByServiceOrderItemFieldAsync(int serviceOrderItemFieldId, string checkedByName, DateTime checkedOn, int checkedById)
        {
            var serviceOrderItemId = await _uow.ServiceOrderItemFieldRepository.GetServiceOrderItemIdAsync(serviceOrderItemFieldId);
            var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId, false);

            await _commonOrderItemService.UpdateCheckedTechnicianAsync(serviceOrderItem.Id, checkedByName, checkedOn, checkedById);
        }

        public async Task<FulfilmentCheckListResultStatusesView> GetFulfilmentCheckListResultStatusesViewAsync(int serviceOrderItemId)
            => await _uow.ServiceOrderItemRepository.GetFulfilmentCheckListResultStatusesViewAsync(serviceOrderItemId);
        #endregion

        #region WorkingStatus

        /// <summary>
        /// Moves the item back to Issued. The authorization filter returns an empty array both when
        /// the item is not found and when the current company may not modify it, and either case
        /// raises the vendor-only error.
        /// </summary>
        public async Task ResumeItemAsync(int serviceOrderItemId, string customWorkStatus)
        {
            var allowedServiceOrderItemIds =
                await GetAllowedServiceOrderItemIdsAsync(new[] {serviceOrderItemId});

            if (!allowedServiceOrderItemIds.Any())
                throw new BusinessException(Resources.Sydabex_ServiceOrderItem_ItemCanBeChangedByVendorOnly);

            var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId, false);

            var workStatusOld = serviceOrderItem.WorkStatus;
            serviceOrderItem.WorkStatus = WorkStatus.Issued;
            serviceOrderItem.CustomWorkStatus = customWorkStatus;

            await UpdateServiceOrderItemAsync(serviceOrderItem);

            // Carries the status before the change, so handlers can tell which state the item
            // resumed from.
            await _eventPublisher.PublishAsync(new ResumedEvent(serviceOrderItemId, workStatusOld, serviceOrderItem.CustomWorkStatus, string.Empty)); // ResumeItemAsync
        }

        /// <summary>
        /// Loads the work-order status views for the ids within the current company, builds an
        /// authorization model from each view and keeps the views for which the current company can
        /// modify the order. Ids that are missing or refused are dropped. Distinct collapses an
        /// item that appears in several views to one id, so callers can treat an empty result as a
        /// refusal.
        /// </summary>
        public async Task<int[]> GetAllowedServiceOrderItemIdsAsync(int[] serviceOrderItemIds)
        {
            var companyId = _sydabexContext.CompanyId;

            return (await _uow.ServiceOrderItemRepository.GetWorkOrderStatusViewsAsync(serviceOrderItemIds, companyId))
                .Where(item =>
                {
                    var modelAuthorize = item.ToModel<ServiceOrderAuthorizeModel>();
                    var authorizeFulfilment = AuthorizeFulfilmentFactory.Create(modelAuthorize, AuthorizeType.CodeBehind);

                    return authorizeFulfilment.CanModify(companyId);
                })
                .Select(item => item.ServiceOrderItemId)
                .Distinct()
                .ToArray();
        }

        /// <summary>
        /// Marks the item Completed. The completer is stamped only when either the completer id or
        /// the completion date is missing, and an existing completion date is kept. Example:
        /// CompletedOn set but CompletedById null keeps the date and fills the id and name from the
        /// current employee.
        /// </summary>
        public async Task CompleteItemAsync(int serviceOrderItemId, string customWorkStatus)
        {
            var allowedServiceOrderItemIds =
                await GetAllowedServiceOrderItemIdsAsync(new[] {serviceOrderItemId});

            if (!allowedServiceOrderItemIds.Any())
                throw new BusinessException(Resources.Sydabex_ServiceOrderItem_ItemCanBeChangedByVendorOnly);

            var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId, false);

            if (serviceOrderItem is null)
                return;

            var workStatusOld = serviceOrderItem.WorkStatus;
            serviceOrderItem.WorkStatus = WorkStatus.Completed;
            serviceOrderItem.CustomWorkStatus = customWorkStatus;
            var completedChanged = false;
            if (!serviceOrderItem.CompletedById.HasValue || !serviceOrderItem.CompletedOn.HasValue)
            {
                serviceOrderItem.CompletedById = _sydabexContext.EmployeeId;
                serviceOrderItem.CompletedByName = _sydabexContext.EmployeeFullName;
                serviceOrderItem.CompletedOn = serviceOrderItem.CompletedOn ?? _sydabexContext.ClientLocalTime;
                completedChanged = true;
            }
            // An Undefined result is replaced with UnReportableWithCode, so a completed item
            // always has a result status.
            if (serviceOrderItem.ResultStatus == ServiceResultStatus.Undefined)
            {
                serviceOrderItem.ResultStatus = ServiceResultStatus.UnReportableWithCode;
                completedChanged = true;
            }
            await UpdateServiceOrderItemAsync(serviceOrderItem);

            // Raised only when the completer stamp or the result status was filled in above.
            // CompletedEvent below is raised on every call.
            if (completedChanged)
                await _eventPublisher.PublishAsync(new OrderItemCompletedOnChangedEvent(new[] {serviceOrderItem.Id}));

            await _eventPublisher.PublishAsync(new CompletedEvent(serviceOrderItemId, serviceOrderItem.AssetServiceRecordId, workStatusOld, serviceOrderItem.CustomWorkStatus, string.Empty)); // CompleteItemAsync
        }

        /// <summary>
        /// Sets Delayed. The event includes the order id as well as the item id and the previous
        /// status.
        /// </summary>
        public async Task DelayItemAsync(int serviceOrderItemId, string customWorkStatus)
        {
            var allowedServiceOrderItemIds =
                await GetAllowedServiceOrderItemIdsAsync(new[] {serviceOrderItemId});

            if (!allowedServiceOrderItemIds.Any())
                throw new BusinessException(Resources.Sydabex_ServiceOrderItem_ItemCanBeChangedByVendorOnly);

            var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId, false);

            var workStatusOld = serviceOrderItem.WorkStatus;
            serviceOrderItem.WorkStatus = WorkStatus.Delayed;
            serviceOrderItem.CustomWorkStatus = customWorkStatus;

            await UpdateServiceOrderItemAsync(serviceOrderItem);

            await _eventPublisher.PublishAsync(new DelayedEvent(serviceOrderItem.ServiceOrderId, serviceOrderItemId, workStatusOld, customWorkStatus, string.Empty)); // DelayItemAsync
        }

        public async Task WithdrawItemAsync(int serviceOrderItemId, string customWorkStatus)
        {
            var allowedServiceOrderItemIds = await GetAllowedServiceOrderItemIdsAsync(new[] {serviceOrderItemId});

            if (!allowedServiceOrderItemIds.Any())
                throw new BusinessException(Resources.Sydabex_ServiceOrderItem_ItemCanBeChangedByVendorOnly);

            var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId, false);

            // Withdrawing an item that is already withdrawn returns early, with no save and no
            // events.
            if (serviceOrderItem.WorkStatus == WorkStatus.Withdrawn)
                return;

            serviceOrderItem.WorkStatus = WorkStatus.Withdrawn;
            serviceOrderItem.CustomWorkStatus = customWorkStatus;

            await UpdateServiceOrderItemAsync(serviceOrderItem);

            await _eventPublisher.PublishAsync(new WithdrawnEvent(serviceOrderItemId, customWorkStatus, string.Empty)); // WithdrawItemAsync
        }

        /// <summary>
        /// Besides setting Locked, records the lock time from the client local time and the
        /// locker's alias full name.
        /// </summary>
        public async Task LockItemAsync(int serviceOrderItemId, string customWorkStatus)
        {
            var allowedServiceOrderItemIds =
                await GetAllowedServiceOrderItemIdsAsync(new[] {serviceOrderItemId});

            if (!allowedServiceOrderItemIds.Any())
                throw new BusinessException(Resources.Sydabex_ServiceOrderItem_ItemCanBeChangedByVendorOnly);

            var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId, false);

            var workStatusOld = serviceOrderItem.WorkStatus;
            serviceOrderItem.WorkStatus = WorkStatus.Locked;
            serviceOrderItem.CustomWorkStatus = customWorkStatus;
            serviceOrderItem.LockedOn = _sydabexContext.ClientLocalTime;
            serviceOrderItem.LockedByName = _sydabexContext.EmployeeAliasFullName;

            await UpdateServiceOrderItemAsync(serviceOrderItem);

            await _eventPublisher.PublishAsync(new LockedEvent(serviceOrderItem.ServiceOrderId,
                serviceOrderItemId,
                workStatusOld,
                customWorkStatus, string.Empty)); // LockItemAsync
        }

        public Task<FulfilmentOrderItemInfoView> GetFulfilmentOrderItemInfoViewViewAsync(int serviceOrderItemId)
            => _uow.ServiceOrderItemRepository.GetFulfilmentOrderItemInfoViewViewAsync(serviceOrderItemId);

        /// <summary>
        /// A missing item is ignored silently. Otherwise the document number and section are saved
        /// together in one commit.
        /// </summary>
        public async Task UpdateDocumentInfoAsync(int serviceOrderItemId, string documentNumber, string documentSection)
        {
            var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId, false);

            if (serviceOrderItem is null)
                return;

            serviceOrderItem.DocumentNumber = documentNumber;
            serviceOrderItem.DocumentSection = documentSection;

            await _uow.CompleteAsync();
        }

        public async Task<OrderItemChargesView> GetOrderItemChargesView(int serviceOrderItemId)
            => await _uow.ServiceOrderItemRepository.GetOrderItemChargesViewAsync(serviceOrderItemId);
        #endregion

        /// <summary>
        /// Lists the fulfilment views of the order, scoped to the current company.
        /// </summary>
        public async Task<List<FulfilmentOrderItemView>> GetFulfilmentOrderItemViewsAsync(int serviceOrderId)
        {
            var companyId = _sydabexContext.CompanyId;

            return await _uow.ServiceOrderItemRepository.GetFulfilmentOrderItemViewsAsync(serviceOrderId, companyId);
        }

        /// <summary>
        /// With override true the given price replaces ServiceTotal. With override false only the
        /// flag is cleared and the stored total is left as is. Example: (120, true) sets the total
        /// to 120 and the flag; (120, false) leaves the total untouched. Recalculation runs after
        /// the commit, so it sees the new flag.
        /// </summary>
        public async Task OverrideServiceTotalAsync(int serviceOrderItemId, decimal? price, bool @override)
        {
            var orderItem = await _uow.ServiceOrderItemRepository
                .GetEntityOrDefaultAsync(serviceOrderItemId);

            if (orderItem is null)
                return;

            if (@override)
                orderItem.ServiceTotal = price;

            orderItem.OverrideServiceTotal = @override;

            await _uow.CompleteAsync();

            await _commonOrderItemService.RecalculateOrderItemPricesAsync(serviceOrderItemId);
        }

        public async Task OverridePartsTotalAsync(int serviceOrderItemId, decimal? price, bool @override)
        {
            var orderItem = await _uow.ServiceOrderItemRepository
                .GetEntityOrDefaultAsync(serviceOrderItemId);

            if (orderItem is null)
                return;

            // Both the parts total and the before-discount total get the same price, so the
            // override carries no discount difference.
            if (@override)
            {
                orderItem.PartsTotal = price;
                orderItem.PartsTotalBeforeDiscount = price;
            }

            orderItem.OverridePartsTotal = @override;

            await _uow.CompleteAsync();

            await _commonOrderItemService.RecalculateOrderItemPricesAsync(serviceOrderItemId);
        }

        public async Task OverrideRepairsTotalAsync(int serviceOrderItemId, decimal? price, bool @override)
        {
            var orderItem = await _uow.ServiceOrderItemRepository
                .GetEntityOrDefaultAsync(serviceOrderItemId);

            if (orderItem is null)
                return;

            // Same override rule as the service total, applied to RepairsTotal.
            if (@override)
                orderItem.RepairsTotal = price;

            orderItem.OverrideRepairsTotal = @override;

            await _uow.CompleteAsync();

            await _commonOrderItemService.RecalculateOrderItemPricesAsync(serviceOrderItemId);
        }

        public async Task<ServiceLevelInformationView> GetServiceLevelInformationViewAsync(int serviceOrderItemId)
            => await _uow.ServiceOrderItemRepository.GetServiceLevelInformationViewAsync(serviceOrderItemId);

        /// <summary>
        /// Stamps the current employee and client local time as the checker, then saves through the
        /// shared update path, which also stamps the updater and publishes UpdatedEvent.
        /// </summary>
        public async Task AssignCurrentEmployeeAsync(int serviceOrderItemId)
        {
            var orderItem = await _uow.ServiceOrderItemRepository
                .GetEntityOrDefaultAsync(serviceOrderItemId);

            orderItem.CheckedById = _sydabexContext.EmployeeId;
            orderItem.CheckedByName = _sydabexContext.EmployeeFullName;
            orderItem.CheckedOn = _sydabexContext.ClientLocalTime;

            await UpdateServiceOrderItemAsync(orderItem);
        }

        public async Task<int> GetServiceOrderIdAsync(int serviceOrderItemId)
            => await _uow.ServiceOrderItemRepository.GetServiceOrderIdAsync(serviceOrderItemId);

        public async Task<List<CoreListItem<string, int>>> GetVendorAndAssetSiteRoomsAsync(int currentCompanyId,
            int serviceOrderItemId)
            => await _uow.ServiceOrderItemRepository.GetVendorAndAssetSiteRoomsAsync(currentCompanyId,
                serviceOrderItemId);

        public async Task<List<CoreListItem<string, int>>> GetToolAndAssetSiteRoomsAsync(int currentCompanyId,
            int serviceOrderItemId, int measurementPointId)
            => await _uow.ServiceOrderItemRepository.GetToolAndAssetSiteRoomsAsync(currentCompanyId,
                serviceOrderItemId, measurementPointId);

        /// <summary>
        /// Completes the order's in-progress items one at a time, each with its own authorization
        /// check and commit. If one item is refused, the exception stops the loop, and the items
        /// completed before it stay saved.
        /// </summary>
        public async Task CompleteInProgressItemsAsync(int serviceOrderId)
        {
            var serviceOrderItemIds = await _uow.ServiceOrderItemRepository
                .GetInProgressServiceOrderItemIdsByOrderAsync(serviceOrderId);

            foreach (var serviceOrderItemId in serviceOrderItemIds)
                await CompleteItemAsync(serviceOrderItemId, string.Empty);
        }

        public Task<WorkStatus> GetServiceOrderItemWorkStatusAsync(int serviceOrderItemId)
            => _uow.ServiceOrderItemRepository.GetServiceOrderItemWorkStatusAsync(serviceOrderItemId);

        public async Task<int?> GetVendorSiteIdByServiceOrderItemIdAsync(int serviceOrderItemId)
            => await _uow.ServiceOrderItemRepository.GetVendorSiteIdByServiceOrderItemIdAsync(serviceOrderItemId);

        /// <summary>
        /// Undeletes every found item in a single commit. Ids that match no entity are not in the
        /// loaded list and are skipped.
        /// </summary>
        public async Task UndeleteAsync(int[] serviceOrderItemIds)
        {
            var serviceOrderItems = await _uow.ServiceOrderItemRepository
                .GetEntitiesAsync(serviceOrderItemIds);

            foreach (var serviceOrderItem in serviceOrderItems)
                serviceOrderItem.SetUnDeleted();

            await _uow.CompleteAsync();
        }

        public Task<List<ServiceOrderItemAddedView>> GetServiceOrderItemAddedViewsAsync(int companyId, int[] serviceOrderItemIds)
            => _uow.ServiceOrderItemRepository.GetServiceOrderItemAddedViewsAsync(companyId, serviceOrderItemIds);

        /// <summary>
        /// Saves the new due date on the asset service record first. Next service is then
        /// recomputed only for a completed item whose record is not forward. A forward record's own
        /// next service values are returned unchanged.
        /// </summary>
        public async Task<AssetNextServiceView> UpdateDueDateAsync(int serviceOrderItemId, DateTime? dueOn)
        {
            var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId, false);
            var assetServiceRecord = await _uow.ServiceOrderItemRepository
                .GetAssetServiceRecordByOrderItemAsync(serviceOrderItemId);
            assetServiceRecord.DueDate = dueOn;

            await _uow.CompleteAsync();

            // An uncompleted item gives null here, so UpdateNextService below receives nulls for
            // the date, level and code.
            var nextService = serviceOrderItem.CompletedOn is null || assetServiceRecord.IsForward()
                ? null
                : await CalculateItemNextServiceAsync(serviceOrderItem.Id, serviceOrderItem.CompletedOn.Value);

            // A second commit, used only when the item's next service was recalculated from its
            // completion date.
            if (!assetServiceRecord.IsForward())
            {
                serviceOrderItem.UpdateNextService(nextService?.NextServiceDate,
                    nextService?.SegmentName, nextService?.ServiceLevelCode);
                await _uow.CompleteAsync();
            }

            // The returned view comes from the record for a forward record and from the fresh
            // calculation otherwise. Example: an uncompleted, non-forward item returns an all-null
            // view.
            var result = assetServiceRecord.IsForward()
                ? new AssetNextServiceView
                {
                    NextServiceDate = assetServiceRecord.NextServiceDate,
                    NextServiceLevel = assetServiceRecord.SegmentName,
                    NextServiceLevelCode = assetServiceRecord.ServiceLevelCode
                }
                : new AssetNextServiceView
                {
                    NextServiceDate = nextService?.NextServiceDate,
                    NextServiceLevel = nextService?.SegmentName,
                    NextServiceLevelCode = nextService?.ServiceLevelCode
                };

            return result;
        }

        #region Private methods

        /// <summary>
        /// Returns null when the item has no due view or its schedule is NotScheduled. Otherwise it
        /// loads the schedule's segment configurations, sets the given completion date on the due
        /// view, updates the view from the order item, and takes the first calculated due record.
        /// </summary>
        private async Task<AssetSegmentDueRecordView> CalculateItemNextServiceAsync(
            int serviceOrderItemId, DateTime completedOn)
        {
            var dueView = await _uow.ServiceOrderItemRepository.GetAssetServiceRecordDueViewAsync(serviceOrderItemId);
            if (dueView is null || dueView.ServiceInterval == ScheduleInterval.NotScheduled)
                return null;

            var configurations = await _uow.ServiceScheduleSegmentRepository
                .GetAssetSegmentDueViewsAsync(new[] {dueView.ServiceScheduleId});

            dueView.CompletedOn = completedOn;

            ScheduleUtil.UpdateAssetServiceFromOrderItem(dueView);
            return ScheduleUtil.CalculateAssetServiceDueRecords(dueView, configurations).FirstOrDefault();
        }

        /// <summary>
        /// Returns null when no item has this id, because FirstOrDefaultAsync yields the default
        /// for string.
        /// </summary>
        public async Task<string> GetServiceLevelNameAsync(int serviceOrderItemId)
        {
            return await _uow.ServiceOrderItemRepository.Source
                .Where(item => item.Id == serviceOrderItemId)
                .Select(item => item.ServiceLevel).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Shared save path for status changes: it stamps the updater from the context, commits,
        /// and then publishes UpdatedEvent with the order id, so order-level handlers run after
        /// every such change.
        /// </summary>
        private async Task UpdateServiceOrderItemAsync(ServiceOrderItem serviceOrderItem)
        {
            serviceOrderItem.UpdatedBy = _sydabexContext.EmployeeAliasFullName;
            serviceOrderItem.UpdatedById = _sydabexContext.EmployeeId;

            await _uow.CompleteAsync();

            await _eventPublisher.PublishAsync(new UpdatedEvent(serviceOrderItem.ServiceOrderId));
        }

        /// <summary>
        /// Public counterpart: loads the item, saves it through the private path, then also records
        /// the current employee as checked technician through the shared service, after the commit.
        /// </summary>
        public async Task UpdateServiceOrderItemAsync(int serviceOrderItemId)
        {
            var serviceOrderItem = await _uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId, false);
            await UpdateServiceOrderItemAsync(serviceOrderItem);

            await _commonOrderItemService.UpdateCheckedTechnicianAsync(serviceOrderItemId, _sydabexContext.EmployeeAliasFullName, _sydabexContext.ClientLocalTime, _sydabexContext.EmployeeId);
        }
        #endregion


        /// <summary>
        /// Reads the task notes view for the item directly from the repository.
        /// </summary>
        public async Task<TaskNotesView> GetTaskNotesViewAsync(int serviceOrderItemId)
        {
            return await  _uow.ServiceOrderItemRepository.GetTaskNotesViewAsync(serviceOrderItemId);
        }

    }
}
