/*
 * Declares the asynchronous queries that report data is built from: report definitions, RDLC
 * template bytes, asset summaries, report variable values, item template views, document reports
 * and asset attributes. Item template views are loaded by item ids or by order. Each of these
 * takes either a report definition id or a list of variant condition views.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Shared.Reports.Models;
using Sydabex.Core.Shared.Reports.Views;
using Sydabex.Data.Views.Orders;
using Sydabex.Mobile.Reporting.Domain.Models.Reports;
using Sydabex.Report.Datasets;

namespace Sydabex.Mobile.Reporting.Service.Services.Interface;

public interface IReportService
{
    Task<ReportDefinition> GetReportDefinitionAsync(int reportDefinitionId);
    /// <summary>
    /// Returns the template bytes chosen for the given definition and order.
    /// </summary>
    Task<byte[]> GetFirstRdlcTemplateAsync(int reportDefinitionId, int serviceOrderId);

    Task<List<AssetSummaryReport>>
        GetAssetSummaryReportViewsAsync(int serviceOrderId, int reportDefinitionId);

    Task<Dictionary<string, string>>
        GetReportVariableValuesAsync(int reportDefinitionId);
    Task<AssetSummaryReport> GetAssetSummaryReportViewAsync(int serviceOrderItemId);

    Task<List<ServiceOrderItemTemplateView>> GetServiceOrderItemReportViewsByItemsAsync(
        int reportDefinitionId, int[] serviceOrderItemIds);
    Task<List<ServiceOrderItemTemplateView>> GetServiceOrderItemReportViewsByOrderAsync(
        int reportDefinitionId, int serviceOrderId);
    /// <summary>
    /// ToReportVariantConditionView produces these views lazily, so its result must be turned into
    /// a List before it is passed here.
    /// </summary>
    Task<List<ServiceOrderItemTemplateView>> GetServiceOrderItemReportViewsByOrderAsync(
        List<ReportVariantConditionView> reportVariantConditionViews, int serviceOrderId);
    Task<List<DocumentReport>> GetDocumentReportsAsync(int serviceOrderId, int reportDefinitionId);
    Task<List<AssetAttributeReport>> GetAssetAttributeReportsByItemAsync(int serviceOrderItemId);
    Task<List<AssetAttributeReport>> GetAssetAttributeReportsByOrderAsync(int serviceOrderId);

    /// <summary>
    /// The return type is nullable, so callers must handle an item that has no variable view.
    /// </summary>
    Task<ItemVariableReportView?> GetOrderItemVariableReportView(int serviceOrderItemId);
    Task<List<ServiceOrderItemTemplateView>> GetServiceOrderItemReportViewsByItemsAsync(
        List<ReportVariantConditionView> reportVariantConditionViews,
        int[] serviceOrderItemIds);
}
