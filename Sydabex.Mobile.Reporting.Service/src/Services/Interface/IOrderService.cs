/*
 * Declares asynchronous loaders of service order report rows. The order summary, charges, tasks,
 * assignees and notes are loaded by order id. Item reports and item fields are loaded by order id
 * or by item ids. Item tasks, options and status histories are loaded by item ids only, and
 * company certifications by company id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Report.Datasets;

namespace Sydabex.Mobile.Reporting.Service.Services.Interface;

public interface IOrderService
{
    /// <summary>
    /// The item-array lookups let one call load rows for several items at once.
    /// </summary>
    Task<List<ServiceOrderItemTaskReport>> GetServiceOrderItemTaskReportsAsync(int[] serviceOrderItemIds);
    Task<List<ServiceOrderItemOptionReport>> GetServiceOrderItemOptionReportsAsync(int[] serviceOrderItemIds);
    Task<List<ServiceOrderItemReport>> GetServiceOrderItemReportsByItemsAsync(int[] serviceOrderItemIds);
    Task<List<ServiceOrderItemReport>> GetServiceOrderItemReportsByOrderAsync(int serviceOrderId);
    Task<ServiceOrderReport> GetServiceOrderSummaryReportAsync(int serviceOrderId);
    Task<List<ServiceOrderChargeReport>> GetServiceOrderChargesAsync(int serviceOrderId);
    Task<List<ServiceOrderTaskReport>> GetServiceOrderTasksAsync(int serviceOrderId);
    /// <summary>
    /// This lookup is keyed by company rather than by order, so callers need the company id first.
    /// </summary>
    Task<List<CompanyCertificationReport>> GetCompanyCertificationReportsAsync(int companyId);
    Task<List<ServiceOrderAssigneeReport>> GetServiceOrderAssigneesAsync(int serviceOrderId);
    Task<List<ServiceOrderItemFieldReport>> GetServiceOrderItemFieldsByOrderItemsAsync(int[] serviceOrderItemIds);
    Task<List<ServiceOrderItemFieldReport>> GetServiceOrderItemFieldsByOrderAsync(int serviceOrderId);
    Task<List<ServiceOrderItemStatusHistoryReport>> GetServiceOrderItemStatusHistoriesAsync(int[] serviceOrderItemIds);
    Task<List<ServiceOrderNoteReport>> GetServiceOrderNotesAsync(int serviceOrderId);
}
