/*
 * Reads service schedule segments and shapes them into view models for schedule screens and
 * due-date work. Some methods compose LINQ over the repository's Source, and others run
 * parameterized SQLite SQL through the unit of work's QueryAsync. Segments are joined to their
 * service level, parent schedule, asset-schedule links or asset service records, depending on the
 * view. Most queries drop soft-deleted rows through IsDeleted. Where a clientIsSponsored flag is
 * taken, schedules carrying a ClientVendorId are kept only when that flag is true.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Extensions;
using Sydabex.Core.Shared.Views;
using Sydabex.Core.Views;
using Sydabex.Data.Extensions;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Schedules;
using Sydabex.Data.Views.Assets;
using Sydabex.Entities.Schedules;
using Sydabex.Data.Views.Schedules;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Schedules
{
    internal sealed class ServiceScheduleSegmentRepository : Repository<ServiceScheduleSegment>, IServiceScheduleSegmentRepository
    {
        /// <summary>
        /// Gives access to other repositories' sources, such as ServiceLevelRepository, and to the
        /// raw-SQL helper QueryAsync.
        /// </summary>
        private readonly IUnitOfWork _uow;

        public ServiceScheduleSegmentRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
        {
            _uow = uow;
        }

        /// <summary>
        /// Starts from the single-segment query that GetEntityAsSource returns and left-joins it to
        /// its service level. A segment with no matching level still yields a view, with a null
        /// ServiceLevelCode. The method returns null when no row matches.
        /// </summary>
        public async Task<SegmentInformationView> GetSegmentInformationViewAsync(int scheduleSegmentId)
        {
            return await
                (from serviceScheduleSegment in GetEntityAsSource(scheduleSegmentId)
                 join serviceLevel in _uow.ServiceLevelRepository.Source
                 on serviceScheduleSegment.ServiceLevelId equals serviceLevel.Id into serviceLevelJoin
                 from serviceLevel in serviceLevelJoin.DefaultIfEmpty()
                 select new SegmentInformationView()
                 {
                     ScheduleSegmentId = serviceScheduleSegment.Id,
                     SegmentName = serviceScheduleSegment.SegmentName,
                     ScheduleName = serviceScheduleSegment.ServiceSchedule.ScheduleName,
                     ServiceLevelCode = serviceLevel.ServiceLevelCode,
                 })
                 .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Lists the non-deleted segments of one schedule with only the interval fields. The list
        /// is empty when the schedule has none.
        /// </summary>
        public async Task<List<SegmentLightView>> GetSegmentLightViewsAsync(int serviceScheduleId)
        {
            return await
                Source.Where(item => item.ServiceScheduleId == serviceScheduleId)
                    .Where(item => !item.IsDeleted)
                    .Select(sss => new SegmentLightView
                    {
                        SegmentId = sss.Id,
                        SegmentName = sss.SegmentName,
                        ServiceInterval = sss.ServiceInterval,
                        IntervalCycle = sss.IntervalCycle,
                        IntervalLength = sss.IntervalLength,
                        WeekDays = sss.OnWeekDays,
                        OnMonth = sss.OnMonth,
                        OnDay = sss.OnDay
                    })
                    .ToListAsync();
        }

        /// <summary>
        /// Maps each requested segment id to its schedule id, for example [4, 9] becomes {4: 2, 9:
        /// 2} when both belong to schedule 2. Ids with no row are absent from the result, and this
        /// query applies no IsDeleted filter.
        /// </summary>
        public async Task<Dictionary<int, int>> GetServiceScheduleIdsDictionaryAsync(int[] serviceScheduleSegmentIds)
        {
            // Returns early so no query runs for a null or empty id list.
            if (serviceScheduleSegmentIds is null || !serviceScheduleSegmentIds.Any())
                return new Dictionary<int, int>();

            return await
                Source.Where(item => serviceScheduleSegmentIds.Contains(item.Id))
                    .Select(item => new
                    {
                        item.Id,
                        item.ServiceScheduleId
                    })
                    .Distinct()
                    .ToDictionaryAsync(item => item.Id, item => item.ServiceScheduleId);
        }

        /// <summary>
        /// Returns segments of the given schedules with every scheduling and recall field, plus the
        /// service level code. The query does not filter on IsDeleted. A null or empty input
        /// returns an empty list without querying.
        /// </summary>
        public async Task<List<AssetSegmentDueView>> GetAssetSegmentDueViewsAsync(int[] serviceScheduleIds)
        {
            if (serviceScheduleIds is null || !serviceScheduleIds.Any())
                return new List<AssetSegmentDueView>();

            return await
                Source.Where(item => serviceScheduleIds.Contains(item.ServiceScheduleId))
                    .GroupJoin(_uow.ServiceLevelRepository.Source,
                                serviceScheduleSegment => serviceScheduleSegment.ServiceLevelId,
                                serviceLevel => (int?)serviceLevel.Id,
                                (serviceScheduleSegment, serviceLevelJoin) => new { serviceScheduleSegment, serviceLevelJoin })
                     .SelectMany(h => h.serviceLevelJoin.DefaultIfEmpty(), (h, serviceLevel) => new AssetSegmentDueView()
                     {
                         SegmentId = h.serviceScheduleSegment.Id,
                         ServiceScheduleId = h.serviceScheduleSegment.ServiceScheduleId,
                         OnSegmentId = h.serviceScheduleSegment.OnSegmentId,
                         SegmentName = h.serviceScheduleSegment.SegmentName,
                         ServiceLevelCode = serviceLevel.ServiceLevelCode,
                         IntervalType = h.serviceScheduleSegment.ServiceInterval,
                         IntervalCycle = h.serviceScheduleSegment.IntervalCycle,
                         IntervalLength = h.serviceScheduleSegment.IntervalLength,
                         OnDay = h.serviceScheduleSegment.OnDay,
                         OnMonth = h.serviceScheduleSegment.OnMonth,
                         OnWeekdays = h.serviceScheduleSegment.OnWeekDays,
                         WeekdayOfMonth = h.serviceScheduleSegment.WeekdayOfMonth,
                         AdvanceRecallPeriod = h.serviceScheduleSegment.AdvanceRecallPeriod,
                         DaysBeforeDue = h.serviceScheduleSegment.DaysBeforeDue,
                         PastDueGracePeriod = h.serviceScheduleSegment.PastDueGracePeriod,
                         DaysAfterDue = h.serviceScheduleSegment.DaysAfterDue,
                         UsePeriodInReports = h.serviceScheduleSegment.UsePeriodInReports,
                         DateAdjustment = h.serviceScheduleSegment.DateAdjustment
                     }).Distinct().ToListAsync();
        }

        /// <summary>
        /// Returns each schedule linked to the asset that has at least one non-deleted segment.
        /// DISTINCT collapses the several segments of one schedule into one (ServiceScheduleId,
        /// ScheduleName) row.
        /// </summary>
        public async Task<List<ServiceScheduleView>> GetScheduleSegmentItemViewsAsync(int assetId, bool clientIsSponsored)
        {
            // The interpolated raw string has no holes, and all values are passed as SQLite
            // parameters.
            string query = 
                $"""
                SELECT DISTINCT
                ServiceScheduleSegment.ServiceScheduleId as ServiceScheduleId,
                ServiceSchedule.ScheduleName as ScheduleName

                FROM  ServiceScheduleSegment AS ServiceScheduleSegment
                JOIN ServiceSchedule AS ServiceSchedule ON ServiceScheduleSegment.ServiceScheduleId = ServiceSchedule.Id
                JOIN  AssetServiceSchedule AS AssetServiceSchedule ON ServiceScheduleSegment.ServiceScheduleId = AssetServiceSchedule.ServiceScheduleId
                	
                WHERE
                ServiceScheduleSegment.IsDeleted = 0
                AND ServiceSchedule.IsDeleted = 0
                AND AssetServiceSchedule.AssetId = @AssetId
                AND (1 = @ClientIsSponsored OR ServiceSchedule.ClientVendorId IS NULL)
                """;

            // The bool is sent as 1 or 0 because the SQL compares it with the integer 1.
            var parameters = new SqliteParameter[]
            {
                new SqliteParameter("@AssetId", assetId),
                new SqliteParameter("@ClientIsSponsored", clientIsSponsored ? 1 : 0)
            };

            return await _uow.QueryAsync<ServiceScheduleView>(query, parameters);
        }

        /// <summary>
        /// Applies the same asset, deletion and sponsorship rules as the SQL above in LINQ. It
        /// returns an unexecuted IQueryable, so callers can add a projection that becomes part of
        /// one database query.
        /// </summary>
        private IQueryable<ServiceScheduleSegment> GetAssetAvailableServiceSegments(int assetId, bool clientIsSponsored)
        {
            return
                _uow.ServiceScheduleSegmentRepository.Source
                    .Where(item => !item.IsDeleted)
                    .Where(item => !item.ServiceSchedule.IsDeleted)
                    .Where(item => item.ServiceSchedule.AssetServiceSchedules.Any(ass => ass.AssetId == assetId))
                    .Where(item => clientIsSponsored || item.ServiceSchedule.ClientVendorId == null);
        }

        /// <summary>
        /// Projects every editable field of one segment plus its schedule name. The result is null
        /// when the id matches no row.
        /// </summary>
        public async Task<ScheduleSegmentUpdateView> GetScheduleSegmentUpdateViewAsync(int scheduleSegmentId)
        {
            return await
                GetEntityAsSource(scheduleSegmentId)
                    .Select(item => new ScheduleSegmentUpdateView
                    {
                        ScheduleSegmentId = item.Id,
                        ScheduleInterval = item.ServiceInterval,
                        ScheduleName = item.ServiceSchedule.ScheduleName,
                        SegmentName = item.SegmentName,
                        ServiceScheduleId = item.ServiceScheduleId,
                        AdvanceRecallPeriod = item.AdvanceRecallPeriod,
                        DaysAfterDue = item.DaysAfterDue,
                        DaysBeforeDue = item.DaysBeforeDue,
                        IntervalCycle = item.IntervalCycle,
                        IntervalLength = item.IntervalLength,
                        OnDay = item.OnDay,
                        OnMonth = item.OnMonth,
                        OnWeekDays = item.OnWeekDays,
                        PastDueGracePeriod = item.PastDueGracePeriod,
                        UsePeriodInReports = item.UsePeriodInReports,
                        WeekdayOfMonth = item.WeekdayOfMonth,
                        OriginalDueDateBasedOn = item.OriginalDueDateBasedOn
                    })
                    .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Unlike GetScheduleSegmentItemViewsAsync, this returns one item per available segment
        /// rather than one per schedule.
        /// </summary>
        public async Task<List<ScheduleSegmentItem>> GetScheduleSegmentItemsAsync(int assetId, bool clientIsSponsored)
        {
            var scheduleServicesList =
                await GetAssetAvailableServiceSegments(assetId, clientIsSponsored)
                    .Select(item => new ScheduleSegmentItem
                    {
                        ScheduleSegmentId = item.Id,
                        ServiceScheduleId = item.ServiceScheduleId,
                        SegmentName = item.SegmentName,
                        ScheduleName = item.ServiceSchedule.ScheduleName,
                        ScheduleInterval = item.ServiceInterval
                    })
                    .ToListAsync();

            return scheduleServicesList;
        }

        /// <summary>
        /// Gives the non-deleted segments of a schedule with OnSegmentId, so callers can see which
        /// segment another one is based on.
        /// </summary>
        public async Task<List<ScheduleSegmentShortInfo>> GetScheduleSegmentShortInfoListAsync(int serviceScheduleId)
        {
            var segments =
                await Source.Where(item => item.ServiceScheduleId == serviceScheduleId)
                            .Where(item => !item.IsDeleted)
                            .Select(ss => new ScheduleSegmentShortInfo
                            {
                                SegmentId = ss.Id,
                                SegmentName = ss.SegmentName,
                                OnSegmentId = ss.OnSegmentId,
                                ServiceInterval = ss.ServiceInterval
                            })
                            .ToListAsync();

            return segments;
        }

        /// <summary>
        /// Uses raw SQL to list the non-deleted segments of one schedule as id and name pairs.
        /// </summary>
        public async Task<List<ServiceSegmentView>> GetServiceSegmentViewsByScheduleIdAsync(int serviceScheduleId)
        {
            string query = 
                $"""
                SELECT
                     sss.Id as SegmentId,
                     sss.SegmentName as SegmentName
                  FROM ServiceScheduleSegment sss
                  WHERE
                     sss.IsDeleted = 0
                     AND sss.ServiceScheduleId = @ServiceScheduleId
                """;

            var parameters = new SqliteParameter[]
            {
                new SqliteParameter("@ServiceScheduleId", serviceScheduleId)
            };

            return await _uow.QueryAsync<ServiceSegmentView>(query, parameters);
        }

        /// <summary>
        /// Lists the segments the asset has service records for within the given schedule, ordered
        /// by name. SegmentName is read from the record's own column, not from the segment. Records
        /// lacking a segment id or a name are skipped, and segment deletion is not checked.
        /// </summary>
        public async Task<List<NextServiceTaskView>> GetNextServiceTasksAsync(int serviceScheduleId, int assetId)
        {
            string query = $"""

                  SELECT DISTINCT
                      asr.ServiceScheduleSegmentId as SegmentId,
                      asr.SegmentName as SegmentName
                  FROM AssetServiceRecord AS asr
                  JOIN ServiceScheduleSegment AS sss ON sss.Id = asr.ServiceScheduleSegmentId
                  WHERE
                      asr.AssetId = @AssetId AND 
                      asr.ServiceScheduleSegmentId IS NOT NULL AND
                      asr.SegmentName IS NOT NULL AND
                      sss.ServiceScheduleId = @ServiceScheduleId
                  ORDER BY asr.SegmentName
                  """;

            var parameters = new SqliteParameter[]
            {
                new SqliteParameter("@AssetId", assetId),
                new SqliteParameter("@ServiceScheduleId", serviceScheduleId)
            };

            return await _uow.QueryAsync<NextServiceTaskView>(query, parameters);
        }

        /// <summary>
        /// Returns the asset service records for the given assets with their segment and schedule
        /// names, sorted by asset and then by next service date.
        /// </summary>
        public async Task<List<AssetDueServiceView>> GetDueSegmentViewsAsync(int[] assetIds)
        {
            // A null array is treated as no ids.
            var ids = assetIds ?? new int[0];
            // Builds one placeholder per id by position. For example, ids [7, 9] give @AssetId0
            // and @AssetId1, so the WHERE clause reads IN (@AssetId0, @AssetId1).
            var idParameterNames = ids.Select((id, index) => $"@AssetId{index}").ToArray();

            string query = $"""
            select distinct     
                asr.AssetId AS AssetId
                ,sss.Id AS ScheduleSegmentId
                ,ss.ScheduleName AS ScheduleName
            	,sss.SegmentName AS SegmentName
            	,sss.ClientVendorId AS ClientVendorId
                ,asr.NextServiceDate AS NextServiceDate
                
            from AssetServiceRecord as asr
            join ServiceScheduleSegment sss on asr.ServiceScheduleSegmentId=sss.Id
            join ServiceSchedule ss on ss.Id=sss.ServiceScheduleId
            WHERE asr.AssetId IN ({string.Join(", ", idParameterNames)})
            order by asr.AssetId, asr.NextServiceDate
            """;

            // Reuses each id's index to pair it with the placeholder name built above, giving
            // @AssetId0 = 7 and @AssetId1 = 9.
            var parameters = ids
                .Select((id, index) => new SqliteParameter(idParameterNames[index], id))
                .ToArray();

            return await _uow.QueryAsync<AssetDueServiceView>(query, parameters);
        }
    }
}
