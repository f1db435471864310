/*
 * Produces label-sheet PDFs of asset summaries, either for a whole service order or for a single
 * order item. Each public method gathers item templates, summary views, asset attribute reports
 * and the report definition from the report service. It passes them to GenerateAssetSummaryReport
 * for layout and rejects an empty result with a BusinessException. It then builds a file name and
 * stores the bytes through the base class. The order path files the result under the
 * "ServiceOrder" container keyed by order id, and the item path uses "ServiceOrderItem" keyed by
 * item id.
 */
namespace Sydabex.Mobile.Reporting.Service.Reports;

using Core.Reports;
using Core.Utils;
using Domain.Models.Reports;
using Interfaces;
using Report.Datasets;
using Report.Extensions;
using Services.Interface;

using Core.Exceptions;
using Core.Interfaces;                    // ISydabexFileSystem

using Core.Shared.Reports.Models;         // ServiceOrderItemTemplateView, AssetSummaryReport
using Data.Views.Orders;                  // ItemVariableReportView

using System.Collections.Generic;
using System.Threading.Tasks;
using SimpleInjector;

internal sealed class AssetSummaryFacade: BaseReportFacade, IAssetSummaryFacade
{
    private readonly IReportService _reportService;
    private readonly IReportNameService _reportNameService;
    /// <summary>
    /// PDF service handed to each new renderer built in GenerateAssetSummaryReport.
    /// </summary>
    private readonly ISydabexPdf _sydabexPdf;
    
    public AssetSummaryFacade(IReportService reportService,
        ISydabexPdf sydabexPdf, IReportNameService reportNameService, ISydabexFileSystem fileSystem) : base(fileSystem)
    {
        _reportService = reportService;
        _sydabexPdf = sydabexPdf;
        _reportNameService = reportNameService;
    }

    public async Task GenerateReportByOrderAsync(int reportDefinitionId, int? startPositionX, int? startPositionY, int serviceOrderId)
    {
        // The two lookups take their ids in different orders: templates take the definition id
        // first, while the summary views take the order id first.
        var serviceOrderItemTemplates = await _reportService.GetServiceOrderItemReportViewsByOrderAsync(reportDefinitionId, serviceOrderId);
        var reportViews = await _reportService.GetAssetSummaryReportViewsAsync(serviceOrderId, reportDefinitionId);
        var assetAttributeReports = await _reportService.GetAssetAttributeReportsByOrderAsync(serviceOrderId);
        // The definition must be loaded before rendering because its page size, margins, label
        // size, counts and spacing drive the layout.
        var reportDefinition = await _reportService.GetReportDefinitionAsync(reportDefinitionId);
        var report = await GenerateAssetSummaryReport(reportDefinition, startPositionX, startPositionY, reportViews, assetAttributeReports, serviceOrderItemTemplates);
        // A null or zero-length byte array is treated as a misconfigured template and stops the
        // method before any file name is composed or anything is saved.
        if (report == null || report.Length == 0)
        {
            throw new BusinessException("Report was not generated because rdl template was not configured correctly");
        }
        var (fileName, _, _) = await _reportNameService.ComposeOrderReportFileNameAsync(reportDefinitionId, serviceOrderId);
        await SaveReportAsync("ServiceOrder", report, serviceOrderId, fileName, reportDefinition);
    }

    public async Task GenerateReportByItemAsync(int reportDefinitionId, int? startPositionX, int? startPositionY, int serviceOrderItemId)
    {
        // The single item id is wrapped in a one-element array so the batch template lookup can
        // serve one item.
        var serviceOrderItemTemplates = await _reportService
            .GetServiceOrderItemReportViewsByItemsAsync(reportDefinitionId, new[] { serviceOrderItemId });
        
        var reportView = await _reportService.GetAssetSummaryReportViewAsync(serviceOrderItemId);
        var assetAttributeReports = await _reportService.GetAssetAttributeReportsByItemAsync( serviceOrderItemId);
        var reportDefinition = await _reportService.GetReportDefinitionAsync(reportDefinitionId);
        // The one summary view is wrapped in a list so the same renderer serves both the order
        // path and the item path.
        var report = await GenerateAssetSummaryReport(reportDefinition, startPositionX, startPositionY,
            new List<Core.Shared.Reports.Models.AssetSummaryReport> { reportView }, assetAttributeReports, serviceOrderItemTemplates);
        if (report == null || report.Length == 0)
        {
            throw new BusinessException("Report was not generated because rdl template was not configured correctly");
        }

        // Unlike the order path, the item file name is composed from the item's variable view
        // rather than from ids alone, so one more lookup runs after rendering.
        var itemVariableReportView = await _reportService.GetOrderItemVariableReportView(serviceOrderItemId);
        var (fileName, _, _) = await _reportNameService.ComposeOrderItemReportFileNameAsync(reportDefinitionId, itemVariableReportView);
        await SaveReportAsync("ServiceOrderItem", report, serviceOrderItemId, fileName, reportDefinition);
    }
    
    /// <summary>
    /// Renders each view with its item's template and lays the labels out on the definition's
    /// sheet, starting at the optional position (X the column, Y the row, both from 1; the first
    /// place when not given).
    /// </summary>
    private async Task<byte[]> GenerateAssetSummaryReport(ReportDefinition reportDefinition, int? startPositionX, int? startPositionY,
        IList<Core.Shared.Reports.Models.AssetSummaryReport> reports, IList<AssetAttributeReport> assetAttributeReports, ICollection<ServiceOrderItemTemplateView> soiTemplates)
    {
        // Each nullable layout field of the definition falls back to 0 through GetValueOrDefault,
        // and a missing start position falls back to 1. For example, with both positions null and
        // HorizontalSpacing unset, the renderer receives 1 and 1 for the start and 0 for the
        // horizontal spacing. Y is passed ahead of X in this call.
        return await new Report.Reports.AssetSummaryReport(_sydabexPdf).GenerateAssetSummaryReport(
            reportDefinition.PageWidth.GetValueOrDefault(), reportDefinition.PageHeight.GetValueOrDefault(),
            reportDefinition.PageLeftMargin.GetValueOrDefault(), reportDefinition.PageTopMargin.GetValueOrDefault(),
            reportDefinition.ReportWidth.GetValueOrDefault(), reportDefinition.ReportHeight.GetValueOrDefault(),
            reportDefinition.HorizontalCount.GetValueOrDefault(), reportDefinition.VerticalCount.GetValueOrDefault(),
            reportDefinition.HorizontalSpacing.GetValueOrDefault(), reportDefinition.VerticalSpacing.GetValueOrDefault(),
            startPositionY ?? 1, startPositionX ?? 1, reports, assetAttributeReports, soiTemplates);
    }
}
