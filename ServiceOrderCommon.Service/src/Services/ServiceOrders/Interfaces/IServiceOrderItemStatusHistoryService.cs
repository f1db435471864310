/*
 * Contract for recording order item work statuses in a history, one at a time through a descriptor
 * or in bulk by ids, and for reading one item's history back as views.
 */
using Sydabex.Core.Lib.Enums;
using ServiceOrderCommon.Domain.Views.ServiceOrderItemStatusHistory;
using ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors;

namespace ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;

public interface IServiceOrderItemStatusHistoryService
{
    /// <summary>
    /// Every argument after the ids is optional: statusName and explanation default to empty
    /// strings and statusType to default(WorkStatus).
    /// </summary>
    Task BulkAddServiceOrderItemStatusToHistoryAsync(int[] serviceOrderItemIds, string statusName = "", WorkStatus statusType = default, string explanation = "");

    Task AddServiceOrderItemStatusToHistoryAsync(AddServiceOrderItemStatusToHistoryDescriptor descriptor);

    Task<List<ServiceOrderItemStatusHistoryView>> GetServiceOrderItemStatusHistoryViewsAsync(int serviceOrderItemId);
}
