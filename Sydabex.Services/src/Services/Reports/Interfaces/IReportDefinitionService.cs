/*
 * Declares awaitable lookups of report definitions. They can be filtered by service level and
 * report type, by service order, or fetched by a single definition id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Enums;
using Sydabex.Data.Views.Levels;
using Sydabex.Data.Views.Reports;

namespace Sydabex.Services.Services.Reports.Interfaces
{
    public interface IReportDefinitionService
    {
        /// <summary>
        /// The params array lets callers pass any number of ReportType values after the level id
        /// array. The level argument is an array here but a single int in the item reports method.
        /// </summary>
        Task<List<ReportDefinitionView>> GetReportDefinitionViewsAsync(int[] serviceLevelId, params ReportType[] reportTypes);
        /// <summary>
        /// Returns a tuple of two nullable ids, so either part may be missing independently.
        /// </summary>
        Task<(int? pageSetupId,int? socStyleTypeId)> GetReportDefinitionPageSetupAsync(int reportDefinitionId);
        Task<List<ServiceOrderItemReportsView>> GetServiceOrderItemReportsViewsAsync(int serviceLevelId, ReportType[] reportTypes);
        Task<List<ReportDefinitionView>> GetOrderReportsAsync(int serviceOrderId);
        Task<GenerateReportView> GetGenerateReportViewAsync(int reportDefinitionId);
    }
}
