/*
 * Extends the ServiceOrderItem repository with many read queries, most keyed by a single service
 * order item id or a service order id, plus some batch reads over arrays of item ids. Several also
 * take a company id, for example fulfilment item views, labels and reports, pricing visibility,
 * work order statuses and added-item views. Results come as views and entities, plain ids,
 * nullable ids, booleans for checks, and one WorkStatus enum value.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Models.OrderItems;
using Sydabex.Core.Lib.Models.Parts;
using Sydabex.Core.Shared.Reports.Models;
using Sydabex.Core.Shared.Reports.Views;
using Sydabex.Core.Shared.Views;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Levels;
using Sydabex.Data.Views.Orders;
using Sydabex.Data.Views.Orders.Items;
using Sydabex.Data.Views.OrderItems;
using Sydabex.Data.Views.OrderItems.OrderItemTasks;
using Sydabex.Data.Views.Schedules;
using Sydabex.Data.Views.ServiceLevels;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Orders;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Orders;

public interface IServiceOrderItemRepository : IRepository<ServiceOrderItem>
{
    Task<List<OrderItemRecordView>> GetNewOrderItemRecordViewsAsync(int serviceOrderId);
    /// <summary>
    /// Takes an IEnumerable of item ids rather than an array, so any sequence of ids can be passed.
    /// </summary>
    Task<List<AssetServiceRecord>> GetAssetServiceRecordsByOriginalServiceOrderItemsAsync(IEnumerable<int> serviceOrderItemIds);
    /// <summary>
    /// includeAsr is optional and is false when omitted; the entity type is written in full.
    /// </summary>
    Task<List<Sydabex.Entities.Orders.ServiceOrderItem>> GetServiceOrderItemsAsync(int serviceOrderId, bool includeAsr = false);
    /// <summary>
    /// Pairs the order id with a search string and returns int?, so the caller must handle a null
    /// result.
    /// </summary>
    Task<int?> GetServiceOrderItemIdAsync(int serviceOrderId, string searchString);
    Task<List<FulfilmentOrderItemView>> GetFulfilmentOrderItemViewsAsync(int serviceOrderId, int companyId);
    Task<FulfilmentChecklistView> GetFulfilmentChecklistViewAsync(int serviceOrderItemId);
    Task<FulfilmentLabelsReportsView> GetFulfilmentLabelsReportsViewAsync(int serviceOrderItemId, int companyId);
    Task<FulfilmentCheckListResultStatusesView> GetFulfilmentCheckListResultStatusesViewAsync(int serviceOrderItemId);
    Task<ServiceOrderItemForSegmentView> GetServiceOrderItemForSegmentViewAsync(int serviceOrderItemId);
    /// <summary>
    /// The doubled View in the method name must be matched exactly by implementers and callers.
    /// </summary>
    Task<FulfilmentOrderItemInfoView> GetFulfilmentOrderItemInfoViewViewAsync(int serviceOrderItemId);
    /// <summary>
    /// Returns a plain int, unlike GetServiceLevelIdByItem and
    /// GetVendorSiteIdByServiceOrderItemIdAsync, which return int?.
    /// </summary>
    Task<int> GetAssetIdByServiceOrderItemIdAsync(int serviceOrderItemId);
    Task<OrderItemChargesView> GetOrderItemChargesViewAsync(int serviceOrderItemId);
    /// <summary>
    /// Returns a list for a whole order and report definition, while the next method returns a
    /// single AssetSummaryReport for one item.
    /// </summary>
    Task<List<AssetSummaryReport>> GetAssetSummaryReportViewsByOrderAsync(int serviceOrderId, int reportDefinitionId);
    Task<AssetSummaryReport> GetAssetSummaryReportViewByOrderItemAsync(int serviceOrderItemId);
    Task<ServiceLevelInformationView> GetServiceLevelInformationViewAsync(int serviceOrderItemId);
    Task<OrderItemChannelsView> GetOrderItemChannelsViewAsync(int serviceOrderItemId);
    Task<int> GetServiceOrderIdAsync(int serviceOrderItemId);
    Task<DateTime?> GetItemCompletionDateAsync(int serviceOrderItemId);
    Task<List<CoreListItem<string, int>>> GetVendorAndAssetSiteRoomsAsync(int currentCompanyId, int serviceOrderItemId);
    /// <summary>
    /// Both room queries return CoreListItem&lt;string, int&gt; lists scoped by the current company
    /// id and item id; the tool variant also takes a measurement point id.
    /// </summary>
    Task<List<CoreListItem<string, int>>> GetToolAndAssetSiteRoomsAsync(int currentCompanyId, int serviceOrderItemId, int measurementPointId);
    Task<List<ServiceOrderItemChannelView>> GetServiceOrderItemChannelViewsAsync(int[] serviceOrderItemIds);
    /// <summary>
    /// Has the same signature as GetServiceOrderItemIdsAsync: an order id in, an int array out.
    /// </summary>
    Task<int[]> GetOrderItemIdsAsync(int serviceOrderId);
    /// <summary>
    /// The name lacks the Async suffix, but the method returns a Task and must be awaited; the
    /// result is int?, so null must be handled.
    /// </summary>
    Task<int?> GetServiceLevelIdByItem(int serviceOrderItemId);
    Task<bool> IsPricingHiddenToClientAsync(int serviceOrderItemId, int companyId);
    Task<List<ServiceOrderItemNavigationView>> GetServiceOrderItemNavigationViewsAsync(int serviceOrderId);
    Task<ServiceOrderItemSearchView> GetServiceOrderItemSearchViewAsync(int companyId, string search);
    /// <summary>
    /// Keyed by a measurement batch id, not an item or order id.
    /// </summary>
    Task<AssetToolPreferenceView> GetAssetToolPreferenceViewAsync(int measurementBatchId);
    Task<bool> IsInternalOrderAsync(int serviceOrderItemId);
    Task<bool> IsOrderReadyToCompleteAsync(int serviceOrderId);
    Task<int[]> GetInProgressServiceOrderItemIdsByOrderAsync(int serviceOrderId);
    Task<List<WorkOrderStatusView>> GetWorkOrderStatusViewsAsync(int[] serviceOrderItemIds, int companyId);
    /// <summary>
    /// Returns the WorkStatus enum from Sydabex.Core.Lib.Enums rather than a view.
    /// </summary>
    Task<WorkStatus> GetServiceOrderItemWorkStatusAsync(int serviceOrderItemId);
    Task<int?> GetVendorSiteIdByServiceOrderItemIdAsync(int serviceOrderItemId);
    Task<AssetServiceRecordDueView> GetAssetServiceRecordDueViewAsync(int serviceOrderItemId);
    /// <summary>
    /// Takes an array of item ids and returns ServiceOrderItem entities, named by their full path.
    /// </summary>
    Task<List<Sydabex.Entities.Orders.ServiceOrderItem>> GetWithServiceOrderItemPartsAsync(int[] serviceOrderItemIds);
    /// <summary>
    /// Returns an int array for an order id, like the two id-array methods above, but through a
    /// separately named query.
    /// </summary>
    Task<int[]> GetServiceOrderItemLevelIdsAsync(int serviceOrderId);
    Task<List<ServiceOrderItemAddedView>> GetServiceOrderItemAddedViewsAsync(int companyId, int[] serviceOrderItemIds);
    Task<AssetServiceRecord> GetAssetServiceRecordByOrderItemAsync(int serviceOrderItemId);
    Task<List<OrderItemLevelOptionView>> GetOrderItemLevelOptionsViewsAsync(int[] serviceOrderItemIds);
    Task<List<ServiceOrderItemFormView>> GetServiceOrderItemFormViewsAsync(int serviceOrderId);
    Task<TaskNotesView> GetTaskNotesViewAsync(int serviceOrderItemId);
    Task<int[]> GetServiceOrderItemIdsAsync(int serviceOrderId);
}
