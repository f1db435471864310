/*
 * Declares report preference data access, with one query returning service order item report views
 * for a company, one service level and a set of report types.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Enums;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Reports;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Repositories.Interfaces.Levels
{
    public interface IReportPreferenceRepository : IRepository<ReportPreference>
    {
        Task<List<ServiceOrderItemReportsView>> GetServiceOrderItemReportsViewsAsync(int companyId, int serviceLevelId, ReportType[] reportTypes);
    }
}
