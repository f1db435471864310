using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models;
using Sydabex.Data.Views.AssetServiceRecords;
using Sydabex.Data.Views.Levels;
using Sydabex.Data.Views.OrderItems;
using Sydabex.Data.Views.OrderItems.OrderItemTasks;
using Sydabex.Data.Views.Orders;
using Sydabex.Data.Views.Orders.Items;

namespace Sydabex.Services.Services.Orders.Interfaces
{
    /// <summary>
    /// Order item reads, status changes, price overrides, dates and navigation.
    /// </summary>
    public interface IOrderItemService
    {
        /// <summary>
        /// Gets the fulfilmentOrderItemViews.
        /// </summary>
        /// <param name="serviceOrderId">The serviceOrderId.</param>
        Task<List<FulfilmentOrderItemView>> GetFulfilmentOrderItemViewsAsync(int serviceOrderId);

        /// <summary>
        /// Updates the order item document number.
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item id.</param>
        /// <param name="documentNumber">The document number.</param>
        Task UpdateDocumentNumberAsync(int serviceOrderItemId, string documentNumber);

        /// <summary>
        /// Gets the fulfilment checklist view by.
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item id.</param>
        Task<FulfilmentChecklistView> GetFulfilmentChecklistViewAsync(int serviceOrderItemId);

        /// <summary>
        /// Gets the fulfilment check list result statuses.
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item id.</param>
        Task<FulfilmentCheckListResultStatusesView> GetFulfilmentCheckListResultStatusesViewAsync(int serviceOrderItemId);

        /// <summary>
        /// Resume service order item by the specified identifier.
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item identifier.</param>
        Task ResumeItemAsync(int serviceOrderItemId, string customWorkStatus);

        /// <summary>
        /// Complete service order item by the specified identifier.
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item identifier.</param>
        Task CompleteItemAsync(int serviceOrderItemId, string customWorkStatus);

        /// <summary>
        /// Delay service order item by the specified identifier.
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item identifier.</param>
        Task DelayItemAsync(int serviceOrderItemId, string customWorkStatus);

        /// <summary>
        /// Withdraw service order item by the specified identifier.
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item identifier.</param>
        Task WithdrawItemAsync(int serviceOrderItemId, string customWorkStatus);

        /// <summary>
        /// Lock service order item by the specified identifier.
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item identifier.</param>
        Task LockItemAsync(int serviceOrderItemId, string customWorkStatus);

        /// <summary>
        /// Gets service order item view info by the specified identifier.
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item id.</param>
        Task<FulfilmentOrderItemInfoView> GetFulfilmentOrderItemInfoViewViewAsync(int serviceOrderItemId);

        Task<FulfilmentLabelsReportsView> GetFulfilmentLabelsReportsViewAsync(int serviceOrderItemId);

        Task UpdateDocumentInfoAsync(int serviceOrderItemId, string documentNumber, string documentSection);

        /// <summary>
        /// Gets the order item charge view asynchronous.
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item identifier.</param>
        Task<OrderItemChargesView> GetOrderItemChargesView(int serviceOrderItemId);

        /// <summary>
        /// A nullable price together with a separate override flag, so turning the override off
        /// need not carry a price.
        /// </summary>
        Task OverrideServiceTotalAsync(int serviceOrderItemId, decimal? price, bool @override);

        /// <summary>
        /// Same shape as the service total override.
        /// </summary>
        Task OverridePartsTotalAsync(int serviceOrderItemId, decimal? price, bool @override);

        /// <summary>
        /// Same shape as the service total override.
        /// </summary>
        Task OverrideRepairsTotalAsync(int serviceOrderItemId, decimal? price, bool @override);

        Task<ServiceLevelInformationView> GetServiceLevelInformationViewAsync(int serviceOrderItemId);

        /// <summary>
        /// Adds the service order item employee by the specified identifier.
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item identifier.</param>
        Task AssignCurrentEmployeeAsync(int serviceOrderItemId);

        /// <summary>
        /// Gets the service order id by item
        /// </summary>
        /// <param name="serviceOrderItemId"></param>
        Task<int> GetServiceOrderIdAsync(int serviceOrderItemId);

        /// <summary>
        /// Gets vendor and asset site rooms from service order item
        /// </summary>
        /// <param name="currentCompanyId">current vendor company</param>
        /// <param name="serviceOrderItemId"> service order item id </param>
        /// <returns>List vendor and asset site rooms</returns>
        Task<List<CoreListItem<string, int>>> GetVendorAndAssetSiteRoomsAsync(int currentCompanyId, int serviceOrderItemId);

        /// <summary>
        /// Gets vendor and tool rooms lists from service order item
        /// </summary>
        /// <param name="currentCompanyId">Current vendor company</param>
        /// <param name="serviceOrderItemId">Service order item ID</param>
        /// <param name="measurementPointId">Measurement point ID from which were requested tools</param>
        /// <returns>List vendor and tool site rooms</returns>
        Task<List<CoreListItem<string, int>>> GetToolAndAssetSiteRoomsAsync(int currentCompanyId, int serviceOrderItemId,
            int measurementPointId);

        /// <summary>
        /// Returns next-service data, so changing the completion date can change the next service.
        /// </summary>
        Task<AssetNextServiceView> UpdateCompletedOnAsync(int serviceOrderItemId, DateTime? completedOn);

        /// <summary>
        /// Null clears the received date.
        /// </summary>
        Task UpdateReceivedDateAsync(int serviceOrderItemId, DateTime? receivedDate);

        /// <summary>
        /// Null when the item has no service level.
        /// </summary>
        Task<int?> GetServiceLevelIdByItemAsync(int serviceOrderItemId);

        Task<ItemNavigationView> GetServiceOrderItemNavigationViewAsync(int serviceOrderItemId);

        /// <summary>
        /// Finds an item by its position number within an order, not by its id.
        /// </summary>
        Task<ServiceOrderItemNavigationView> GetServiceOrderItemNavigationViewBySequentialNumberAsync(int serviceOrderId,
            int sequentialNumber);

        Task<ServiceOrderItemSearchView> GetServiceOrderItemSearchViewAsync(string searchString);

        Task UpdateNextServiceDateAsync(int serviceOrderItemId, DateTime? nextServiceDate);

        /// <summary>
        /// Returns next-service data, as UpdateCompletedOnAsync does.
        /// </summary>
        Task<AssetNextServiceView> UpdateDueDateAsync(int serviceOrderItemId, DateTime? dueOn);

        Task UpdateNextServiceTaskAsync(int serviceOrderItemId, string nextService, string nextServiceLevelCode);

        Task<bool> IsInternalOrderAsync(int serviceOrderItemId);

        /// <summary>
        /// Works on a whole order, not on a single item.
        /// </summary>
        Task CompleteInProgressItemsAsync(int serviceOrderId);

        Task<WorkStatus> GetServiceOrderItemWorkStatusAsync(int serviceOrderItemId);

        Task<int?> GetVendorSiteIdByServiceOrderItemIdAsync(int serviceOrderItemId);

        /// <summary>
        /// Takes many item ids so a batch can be restored.
        /// </summary>
        Task UndeleteAsync(int[] serviceOrderItemIds);

        /// <summary>
        /// Located by checklist field id, not by item id; the checker's name, time and id are all
        /// passed in.
        /// </summary>
        Task UpdateCheckedTechnicianByServiceOrderItemFieldAsync(
            int serviceOrderItemFieldId,
            string checkedByName,
            DateTime checkedOn,
            int checkedById);

        Task<string> GetServiceLevelNameAsync(int serviceOrderItemId);

        /// <summary>
        /// Takes only the item id, with no values to change.
        /// </summary>
        Task UpdateServiceOrderItemAsync(int serviceOrderItemId);

        Task<TaskNotesView> GetTaskNotesViewAsync(int serviceOrderItemId);
    }
}
