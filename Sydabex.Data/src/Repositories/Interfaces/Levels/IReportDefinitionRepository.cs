/*
 * Declares report definition data access: page setup as a pair of nullable horizontal and vertical
 * values, and definition views filtered by company, service group or level ids, an optional client
 * company and report types.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Levels;
using Sydabex.Entities.Levels;
using Sydabex.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Data.Repositories.Interfaces.Levels
{
    public interface IReportDefinitionRepository : IRepository<ReportDefinition>
    {
        Task<(int? horizontal, int? vertical)> GetReportDefinitionPageSetupAsync(int reportDefinitionId);

        /// <summary>
        /// The two overloads differ only in taking one service group id or an array of service
        /// level ids; params lets callers list report types inline.
        /// </summary>
        Task<List<ReportDefinitionView>> GetReportDefinitionsAsync(int companyId, int serviceGroupId, int? clientCompanyId, params ReportType[] reportTypes);

        Task<List<ReportDefinitionView>> GetReportDefinitionsAsync(int companyId, int[] serviceLevelIds, int? clientCompanyId, params ReportType[] reportTypes);

        Task<List<ReportDefinitionView>> GetReportDefinitionViewsAsync(int companyId, int[] serviceLevelId, ReportType[] reportTypes);
    }
}
