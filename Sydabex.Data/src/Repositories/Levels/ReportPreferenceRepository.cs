/*
 * Lists the reports that can be offered for a service level: preferences stored at that level for
 * no particular client, joined to the company's report definitions that allow manual generation.
 * The result can be narrowed to given report types. The report definition query comes from the
 * unit of work, so both sides compose into one database query.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Enums;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Levels;
using Sydabex.Data.Views.Reports;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Repositories.Levels
{
    internal class ReportPreferenceRepository : Repository<ReportPreference>, IReportPreferenceRepository
    {
        private readonly IUnitOfWork _uow;

        public ReportPreferenceRepository(DatabaseContext context, IUnitOfWork uow)
            : base(context)
        {
            _uow = uow;
        }

        public async Task<List<ServiceOrderItemReportsView>> GetServiceOrderItemReportsViewsAsync(int companyId, int serviceLevelId, ReportType[] reportTypes)
        {
            // The definition key is cast to int? to match the nullable ReportDefinitionId, and a
            // null key never matches in the join. The (int) cast in the projection therefore only
            // meets preferences that found a definition.
            var query = Source
                .Where(item => item.ServiceLevelId == serviceLevelId)
                .Where(item => item.ClientId == null)
                .Join(_uow.ReportDefinitionRepository.Source.Where(item => item.CompanyId == companyId).Where(item => !item.DisallowManualGeneration),
                    reportPreference => reportPreference.ReportDefinitionId,
                    reportDefinition => (int?)reportDefinition.Id,
                    (reportPreference, reportDefinition) => new ServiceOrderItemReportsView
                    {
                        ReportDefinitionId = (int)reportPreference.ReportDefinitionId,
                        ReportName = reportDefinition.ReportName,
                        ReportType = reportDefinition.ReportType
                    });

            // A null array skips type filtering entirely, while an empty array matches no rows.
            if (reportTypes != null)
                query = query.Where(item => reportTypes.Contains(item.ReportType));

            // Distinct collapses repeats when several preferences point at the same definition,
            // since their projected rows are identical.
            var items = await query.Distinct().ToListAsync();
            return items;
        }
    }
}
