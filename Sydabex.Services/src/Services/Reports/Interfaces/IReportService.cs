/*
 * Declares awaitable builders of report models for asset summaries and order item templates. They
 * work for a whole order with a report definition, for one item, or for an explicit set of item
 * ids.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Shared.Reports.Models;

namespace Sydabex.Services.Services.Reports.Interfaces
{
    public interface IReportService
    {
        Task<List<AssetSummaryReport>> GetAssetSummaryReportViewsByOrderAsync(int serviceOrderId, int reportDefinitionId);
        Task<AssetSummaryReport> GetAssetSummaryReportViewByOrderItemAsync(int serviceOrderItemId);
        /// <summary>
        /// Watch the argument order: the report definition id comes first here but second in the
        /// asset summary by order method.
        /// </summary>
        Task<List<ServiceOrderItemTemplateView>> GetServiceOrderItemReportViewsByOrderAsync(int reportDefinitionId, int serviceOrderId);
        Task<List<ServiceOrderItemTemplateView>> GetServiceOrderItemReportViewsByItemsAsync(int reportDefinitionId, int[] serviceOrderItemIds);
    }
}
