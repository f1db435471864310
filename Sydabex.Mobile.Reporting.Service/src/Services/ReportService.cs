/*
 * Serves report data by forwarding each request to the report repository and returning the result
 * either as is or reshaped. Report definitions, templates, variable values and item variable views
 * pass straight through. Asset summary views are projected with SelectLabelsReport, while document
 * and asset attribute views are mapped one by one into report models through SydabexMapper.
 * Template views are built by ReportTemplatesUtil from variant conditions plus item channel views.
 * One overload of each template method loads the conditions by definition id, and the other takes
 * a list the caller already has.
 */
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Reports.Models;
using Sydabex.Core.Shared.Reports.Views;
using Sydabex.Mobile.Reporting.Domain.Models.Reports;
using Sydabex.Mobile.Reporting.Service.Services.Interface;
using Sydabex.Mobile.Reporting.Storage.Repositories.Interfaces;
using Sydabex.Mobile.Reporting.Storage.Views.Extensions;
using Sydabex.Data.Views.Orders;
using Sydabex.Report.Datasets;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Reporting.Service.Services
{
    internal sealed class ReportService : IReportService
    {
        /// <summary>
        /// The only state, set once in the constructor and used by every method.
        /// </summary>
        private readonly IReportRepository _reportRepository;

        public ReportService(IReportRepository reportRepository)
        {
            _reportRepository = reportRepository;
        }

        public async Task<ReportDefinition> GetReportDefinitionAsync(int reportDefinitionId)
        {
            return await _reportRepository.GetReportDefinitionAsync(reportDefinitionId);
        }

        public async Task<byte[]> GetFirstRdlcTemplateAsync(int reportDefinitionId, int serviceOrderId)
        {
            return await _reportRepository.GetFirstRdlcTemplateAsync(reportDefinitionId, serviceOrderId);
        }

        /// <summary>
        /// The repository is called with the definition id first, the reverse of this method's own
        /// parameter order, so keep the swap when editing either signature.
        /// </summary>
        public async Task<List<AssetSummaryReport>> GetAssetSummaryReportViewsAsync(int serviceOrderId, int reportDefinitionId)
        {
            var assetSummaryViews = await _reportRepository.GetAssetSummaryViewsAsync(reportDefinitionId, serviceOrderId);

            // ToList runs the projection right away, so the caller gets a finished list rather
            // than a deferred query.
            return assetSummaryViews.SelectLabelsReport().ToList();
        }

        public async Task<ItemVariableReportView> GetOrderItemVariableReportView(int serviceOrderItemId)
        {
            return await _reportRepository.GetOrderItemVariableReportView(serviceOrderItemId);
        }

        public async Task<AssetSummaryReport> GetAssetSummaryReportViewAsync(int serviceOrderItemId)
        {
            var assetSummaryView = await _reportRepository.GetAssetSummaryViewAsync(serviceOrderItemId);

            // A single view goes through the same SelectLabelsReport projection as the list
            // version, so both give the same shape for one item.
            return assetSummaryView.SelectLabelsReport();
        }
        
        public async Task<Dictionary<string, string>> GetReportVariableValuesAsync(int reportDefinitionId)
        {
            return await _reportRepository.GetReportVariableValuesAsync(reportDefinitionId);
        }

        public async Task<List<ServiceOrderItemTemplateView>> GetServiceOrderItemReportViewsByItemsAsync(int reportDefinitionId, int[] serviceOrderItemIds)
        {
            // The two repository calls are awaited one after the other, not in parallel; the
            // conditions depend only on the definition, and the channel views depend only on the
            // given item ids.
            var reportVariantConditionViews = await _reportRepository.GetReportVariantConditionViewsByDefinitionAsync(reportDefinitionId);
            var serviceOrderItemChannelViews = await _reportRepository.GetServiceOrderItemChannelViewsByItemsAsync(serviceOrderItemIds);

            // Both lists are handed to the shared composer, so this overload and the order-based
            // one differ only in how the channel views are picked.
            return ReportTemplatesUtil.ComposeServiceOrderItemTemplateView(reportVariantConditionViews, serviceOrderItemChannelViews);
        }

        public async Task<List<ServiceOrderItemTemplateView>> GetServiceOrderItemReportViewsByOrderAsync(int reportDefinitionId, int serviceOrderId)
        {
            var reportVariantConditionViews = await _reportRepository.GetReportVariantConditionViewsByDefinitionAsync(reportDefinitionId);
            var serviceOrderItemChannelViews = await _reportRepository.GetServiceOrderItemChannelViewsByOrderAsync(serviceOrderId);

            return ReportTemplatesUtil.ComposeServiceOrderItemTemplateView(reportVariantConditionViews, serviceOrderItemChannelViews);
        }

        public async Task<List<DocumentReport>> GetDocumentReportsAsync(int serviceOrderId, int reportDefinitionId)
        {
            // Here the arguments keep the same order as this method's parameters, unlike the asset
            // summary list call.
            var documentReportViews = await _reportRepository.GetDocumentReportsAsync(serviceOrderId, reportDefinitionId);

            // Each repository view becomes exactly one DocumentReport, so the output count always
            // equals the view count.
            return documentReportViews.Select(SydabexMapper.Map<DocumentReport>).ToList();
        }

        public async Task<List<AssetAttributeReport>> GetAssetAttributeReportsByItemAsync(int serviceOrderItemId)
        {
            var assetAttributeReportViews = await _reportRepository.GetAssetAttributeReportViewsByItemAsync(serviceOrderItemId);

            return assetAttributeReportViews.Select(SydabexMapper.Map<AssetAttributeReport>).ToList();
        }

        public async Task<List<AssetAttributeReport>> GetAssetAttributeReportsByOrderAsync(int serviceOrderId)
        {
            var assetAttributeReportViews = await _reportRepository.GetAssetAttributeReportViewsByOrderAsync(serviceOrderId);

            return assetAttributeReportViews.Select(SydabexMapper.Map<AssetAttributeReport>).ToList();
        }

        /// <summary>
        /// Takes conditions the caller has already loaded, so only the channel views are fetched
        /// and one condition list can be reused across several orders.
        /// </summary>
        public async Task<List<ServiceOrderItemTemplateView>> GetServiceOrderItemReportViewsByOrderAsync(List<ReportVariantConditionView> reportVariantConditionViews, int serviceOrderId)
        {
            var serviceOrderItemChannelViews = await _reportRepository.GetServiceOrderItemChannelViewsByOrderAsync(serviceOrderId);

            return ReportTemplatesUtil.ComposeServiceOrderItemTemplateView(reportVariantConditionViews, serviceOrderItemChannelViews);
        }

        public async Task<List<ServiceOrderItemTemplateView>> GetServiceOrderItemReportViewsByItemsAsync(List<ReportVariantConditionView> reportVariantConditionViews, int[] serviceOrderItemIds)
        {
            var serviceOrderItemChannelViews = await _reportRepository.GetServiceOrderItemChannelViewsByItemsAsync(serviceOrderItemIds);

            return ReportTemplatesUtil.ComposeServiceOrderItemTemplateView(reportVariantConditionViews, serviceOrderItemChannelViews);
        }
    }
}
