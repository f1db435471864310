/*
 * Supplies the data behind asset summary reports and per-item report template views. The summary
 * methods hand their ids straight to the service order item repository. The template methods load
 * the variant conditions of one report definition and the channel views of a set of order items,
 * then let ReportTemplatesUtil combine the two into template views; the by-order method first
 * resolves the order to its item ids.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Reports.Models;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Services.Services.Products.Interfaces;
using Sydabex.Services.Services.Reports.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

#nullable enable

namespace Sydabex.Services.Services.Reports;

internal sealed class ReportService : IReportService
{
    private readonly IUnitOfWork _uow;

    public ReportService(IUnitOfWork uow)
	{       
        _uow = uow;
	}
    
    public async Task<List<AssetSummaryReport>> GetAssetSummaryReportViewsByOrderAsync(int serviceOrderId, int reportDefinitionId)
    {              
        return await _uow.ServiceOrderItemRepository.GetAssetSummaryReportViewsByOrderAsync(serviceOrderId, reportDefinitionId);
    }

    /// <summary>
    /// The result is nullable, so callers must handle an item id that yields no summary.
    /// </summary>
    public async Task<AssetSummaryReport?> GetAssetSummaryReportViewByOrderItemAsync(int serviceOrderItemId)
    {       
        return await _uow.ServiceOrderItemRepository.GetAssetSummaryReportViewByOrderItemAsync(serviceOrderItemId);
    }

    public async Task<List<ServiceOrderItemTemplateView>> GetServiceOrderItemReportViewsByItemsAsync(int reportDefinitionId, int[] serviceOrderItemIds)
    {
        var reportVariantConditionViews = await _uow.ReportVariantRepository.GetReportVariantConditionViewsByDefinitionAsync(reportDefinitionId);
        // The item ids are used exactly as given, so an empty array is passed to the repository as
        // it is.
        var serviceOrderItemChannels = await _uow.ServiceOrderItemRepository.GetServiceOrderItemChannelViewsAsync(serviceOrderItemIds);

        return ReportTemplatesUtil.ComposeServiceOrderItemTemplateView(reportVariantConditionViews, serviceOrderItemChannels);
    }

    public async Task<List<ServiceOrderItemTemplateView>> GetServiceOrderItemReportViewsByOrderAsync(int reportDefinitionId, int serviceOrderId)
    {
        var reportVariantConditionViews = await _uow.ReportVariantRepository.GetReportVariantConditionViewsByDefinitionAsync(reportDefinitionId);
        // Resolves the order to its item ids and then follows the same path as
        // GetServiceOrderItemReportViewsByItemsAsync.
        int[] serviceOrderItemIds = await _uow.ServiceOrderItemRepository.GetOrderItemIdsAsync(serviceOrderId);
        var serviceOrderItemChannels = await _uow.ServiceOrderItemRepository.GetServiceOrderItemChannelViewsAsync(serviceOrderItemIds);

        return ReportTemplatesUtil.ComposeServiceOrderItemTemplateView(reportVariantConditionViews, serviceOrderItemChannels);
    }
}
