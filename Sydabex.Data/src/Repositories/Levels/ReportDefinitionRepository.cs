/*
 * Reads report definitions for one company: a page-setup lookup by id, and lists of definitions
 * reached through report preferences. Two LINQ overloads choose preferences either by service
 * group or by explicit service level ids. Both then apply the same visibility, manual-generation,
 * client and report-type filters before projecting to ReportDefinitionView. A third method issues
 * comparable raw SQL through the unit of work.
 */
using Microsoft.EntityFrameworkCore;

using Microsoft.Data.Sqlite;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Levels;
using Sydabex.Data.Views.Levels;
using Sydabex.Entities.Levels;
using Sydabex.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Data.Repositories.Levels
{
    sealed class ReportDefinitionRepository : Repository<ReportDefinition>, IReportDefinitionRepository
    {
        /// <summary>
        /// The base Source queries ReportDefinition only, so preference queries and raw SQL both go
        /// through this unit of work.
        /// </summary>
        private readonly IUnitOfWork _uow;
        public ReportDefinitionRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
        {
            _uow = uow;
        }

        public async Task<(int? horizontal, int? vertical)> GetReportDefinitionPageSetupAsync(int reportDefinitionId)
        {
            // An unknown id yields (null, null), because FirstOrDefaultAsync then returns the
            // default KeyValuePair, whose key and value are both null.
            var i = await Source.Where(item => item.Id == reportDefinitionId).Select(item => new KeyValuePair<int?, int?>(item.HorizontalCount, item.VerticalCount)).FirstOrDefaultAsync();
            return (i.Key, i.Value);
        }

        public async Task<List<ReportDefinitionView>> GetReportDefinitionsAsync(int companyId, int serviceGroupId, int? clientCompanyId, params ReportType[] reportTypes)
        {

            // Preferences are matched through their service level's group, so one group id can
            // reach definitions linked to several service levels.
            var fromServiceLevel = _uow.ReportPreferenceRepository.Source.Where(item => item.ServiceLevel.ServiceGroupId == serviceGroupId)
                .Where(item => item.ReportDefinition.CompanyId == companyId).Where(item => !item.ReportDefinition.DisallowManualGeneration)
                .Where(item => item.ReportDefinition.ReportVisibility == ReportVisibility.All || item.ReportDefinition.ReportVisibility == ReportVisibility.ClientSide);
            // Without a client company, only general preferences with no ClientId count. With one,
            // that company's own preferences are added to the general ones; for example,
            // clientCompanyId 7 returns the general rows plus rows whose client belongs to company
            // 7.
            if(!clientCompanyId.HasValue) fromServiceLevel = fromServiceLevel.Where(item => item.ClientId == null);
            else fromServiceLevel = fromServiceLevel.Where(item => item.Client.ClientCompanyId == clientCompanyId || item.ClientId == null);
            // Only a null array skips the type filter. An empty array, which is what a call
            // passing no types receives, matches no definition.
            if (reportTypes != null)
            {
                fromServiceLevel = fromServiceLevel.Where(item => reportTypes.Contains(item.ReportDefinition.ReportType));
            }
            // Several preferences can point at the same definition, such as a general one and a
            // client one. Distinct over the projected columns therefore runs in the query, so each
            // definition is returned once.
            var key = fromServiceLevel.Select(item => new ReportDefinitionView
                {
                    ReportDefinitionId = item.ReportDefinition.Id,
                    ReportType = item.ReportDefinition.ReportType,
                    ReportDefinitionName = item.ReportDefinition.ReportName,
                    HorizontalCount = item.ReportDefinition.HorizontalCount,
                    VerticalCount = item.ReportDefinition.VerticalCount
                }).Distinct();
            // Sorting by name happens in memory after the rows are loaded.
            return (await key.ToListAsync()).OrderBy(item => item.ReportDefinitionName).ToList();
        }

        public async Task<List<ReportDefinitionView>> GetReportDefinitionsAsync(int companyId, int[] serviceLevelIds, int? clientCompanyId, params ReportType[] reportTypes)
        {

            // Applies the same filters as the service-group overload, but picks preferences by
            // service level id. A preference with no service level is compared as 0, so it matches
            // only if 0 is among the ids.
            var fromServiceLevel = _uow.ReportPreferenceRepository.Source.Where(item => serviceLevelIds.Contains(item.ServiceLevelId ?? 0))
                .Where(item => item.ReportDefinition.CompanyId == companyId).Where(item => !item.ReportDefinition.DisallowManualGeneration)
                .Where(item => item.ReportDefinition.ReportVisibility == ReportVisibility.All || item.ReportDefinition.ReportVisibility == ReportVisibility.ClientSide);
            if (!clientCompanyId.HasValue) fromServiceLevel = fromServiceLevel.Where(item => item.ClientId == null);
            else fromServiceLevel = fromServiceLevel.Where(item => item.Client.ClientCompanyId == clientCompanyId || item.ClientId == null);
            if (reportTypes != null)
            {
                fromServiceLevel = fromServiceLevel.Where(item => reportTypes.Contains(item.ReportDefinition.ReportType));
            }
            var key = fromServiceLevel.Select(item => new ReportDefinitionView
            {
                ReportDefinitionId = item.ReportDefinition.Id,
                ReportType = item.ReportDefinition.ReportType,
                ReportDefinitionName = item.ReportDefinition.ReportName,
                HorizontalCount = item.ReportDefinition.HorizontalCount,
                VerticalCount = item.ReportDefinition.VerticalCount
            }).Distinct();
            return (await key.ToListAsync()).OrderBy(item => item.ReportDefinitionName).ToList();
        }

        /// <summary>
        /// Unlike the other overloads, this query skips the visibility, manual generation and
        /// client filters.
        /// </summary>
        public async Task<List<ReportDefinitionView>> GetReportDefinitionViewsAsync(int companyId, int[] serviceLevelId, ReportType[] reportTypes)
        {
            // The id lists are written into the SQL text via ToStringIds, while the company id is
            // bound as a parameter. DISTINCT collapses a definition reached through several
            // preferences, and the rows come back in no set order.
            var result = await _uow.QueryAsync<ReportDefinitionView>($@"SELECT DISTINCT
repDef.Id as ReportDefinitionId,
repDef.ReportName as ReportDefinitionName,
repDef.ReportType as ReportType,
repDef.HorizontalCount as HorizontalCount,
repDef.VerticalCount as VerticalCount

FROM ReportDefinition repDef
JOIN ReportPreference repPref ON repDef.Id = repPref.ReportDefinitionId
WHERE
repDef.CompanyId = @CompanyId
AND repPref.ServiceLevelId in ({serviceLevelId.ToStringIds()})
AND repDef.ReportType in ({reportTypes.Select(item => (int)item).ToStringIds()})", new SqliteParameter("@CompanyId", companyId));

            return result;
        }
    }
}
