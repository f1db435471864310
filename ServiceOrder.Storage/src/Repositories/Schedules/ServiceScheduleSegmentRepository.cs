/*
 * Reads service schedule segments and returns them as view lists for assets, schedules and
 * segments. Two methods build LINQ queries over the segment set in Source, and one of them joins
 * to the schedule set reached through the injected unit of work. Three methods send hand-written
 * SQL through the unit of work's QueryAsync, passing id lists as parameters after AsSqlArray.
 * Those three all return AssetDueServiceView rows with the same columns. The methods share no
 * state beyond the context and unit of work, so they can be called in any order.
 */
using JetBrains.Annotations;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Shared.Views;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Schedules;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.Schedules.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Schedules.Views;
using System.Collections.Generic;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Threading.Tasks;
using Sydabex.Core.Helpers;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using AutoMapper.QueryableExtensions;

namespace ServiceOrder.Storage.Repositories.Schedules
{
    public class ServiceScheduleSegmentRepository : BaseOrderRepository<ServiceScheduleSegment>, IServiceScheduleSegmentRepository
    {
        /// <summary>
        /// Used for two things: running the raw SQL queries, and reaching
        /// ServiceScheduleRepository.Source for the join in GetSegmentServiceViewsAsync. The base
        /// class receives only the context.
        /// </summary>
        [NotNull] private readonly IOrderUnitOfWork _uow;

        public ServiceScheduleSegmentRepository(OrderDbContext context, IOrderUnitOfWork uow) : base(context)
        {
            _uow = uow;
        }


        public async Task<List<AssetSegmentDueView>> GetAssetSegmentDueViewsAsync(int[] serviceScheduleIds)
        {
            // A null or empty id array returns an empty list without touching the database.
            if (serviceScheduleIds == null || serviceScheduleIds.Empty())
                return new List<AssetSegmentDueView>();
            // The Contains call becomes an IN filter on ServiceScheduleId. ProjectTo applies
            // AutoMapper's configured mapping inside the query, so only the view's columns are
            // selected.
            return await Source.Where(item => serviceScheduleIds.Contains(item.ServiceScheduleId))
                .ProjectTo<AssetSegmentDueView>()
                .ToListAsync();
        }

        public async Task<List<AssetDueServiceView>> GetDueSegmentViewsAsync(int[] assetIds)
        {
            // Starts from service records (AssetServiceRecord) rather than schedule assignments,
            // so it returns only segments that have a record for the asset, with that record's
            // NextServiceDate. Rows are ordered by asset and then by NextServiceDate, so each
            // asset's earliest due segment comes first.
            var query = "\r\nselect distinct _asp.AssetId\r\n    ,sss.Id as ScheduleSegmentId\r\n    ,sss.ServiceScheduleId\r\n\t,ss.ScheduleName\t\t\r\n\t,sss.SegmentName\r\n    ,sss.OriginalDueDateBasedOn\r\n    ,sss.PastDueGracePeriod\r\n    ,sss.DaysAfterDue\r\n\t,sss.ClientVendorId\r\n    ,_asp.NextServiceDate\r\n\r\nfrom AssetServiceRecord as _asp\r\njoin ServiceScheduleSegment sss on _asp.ServiceScheduleSegmentId=sss.Id\r\njoin ServiceSchedule ss on ss.Id=sss.ServiceScheduleId\r\n WHERE _asp.AssetId IN (@AssetIds)\r\norder by  _asp.AssetId, _asp.NextServiceDate";
            return await _uow.QueryAsync<AssetDueServiceView>(query, new { AssetIds = assetIds.AsSqlArray() });
        }

        public async Task<List<SegmentServiceView>> GetSegmentServiceViewsAsync(int[] segmentIds)
        {
            // GroupJoin followed by SelectMany without DefaultIfEmpty acts as an inner join. A
            // segment whose ServiceScheduleId matches no schedule is dropped. For example, if ids
            // 5 and 6 are requested and segment 6 has no schedule, only segment 5 is returned.
            // AllowVendorSelectSpecifications is true only when the service group exists, has the
            // flag set and is not deleted. OptionCount counts the segment's ServiceScheduleOptions
            // in the query.
            return await Source.Where(item => segmentIds.Contains(item.Id))
                                .GroupJoin(_uow.ServiceScheduleRepository.Source,
                                        serviceScheduleSegment => serviceScheduleSegment.ServiceScheduleId,
                                        serviceSchedule => serviceSchedule.Id,
                                        (serviceScheduleSegment, serviceScheduleJoin) => new { serviceScheduleSegment, serviceScheduleJoin })
                                .SelectMany(x => x.serviceScheduleJoin, (h, serviceSchedule) => new SegmentServiceView
                                {
                                    ScheduleSegmentId = h.serviceScheduleSegment.Id,
                                    ClientVendorId = h.serviceScheduleSegment.ClientVendorId,
                                    TechnicianId = h.serviceScheduleSegment.DepartmentEmployeeId,
                                    ServiceGroupId = h.serviceScheduleSegment.ServiceGroupId,
                                    ServiceLevelId = h.serviceScheduleSegment.ServiceLevelId,
                                    ServiceLevelName = h.serviceScheduleSegment.ServiceLevel.Name,
                                    ServiceLevelCode = h.serviceScheduleSegment.ServiceLevel.ServiceLevelCode,
                                    ServicePricingId = h.serviceScheduleSegment.ServicePricingId,
                                    ServiceAgreementId = h.serviceScheduleSegment.ServiceAgreementId,
                                    ServiceAgreementItemId = serviceSchedule.ServiceAgreementItemId,
                                    ServiceAgreementPoNumber = h.serviceScheduleSegment.ServiceAgreement.PoNumber,
                                    DocumentNumber = h.serviceScheduleSegment.ServiceLevel.DocumentNumber,
                                    DocumentSection = h.serviceScheduleSegment.ServiceLevel.DocumentSection,
                                    ServiceType = h.serviceScheduleSegment.ServiceGroup.ServiceGroupName,
                                    VendorCompanyId = h.serviceScheduleSegment.ClientVendor.VendorCompanyId,
                                    AllowVendorSelectSpecifications = h.serviceScheduleSegment.ServiceGroup != null
                                    && h.serviceScheduleSegment.ServiceGroup.AllowVendorSelectSpecifications
                                    && h.serviceScheduleSegment.ServiceGroup.IsDeleted==false,
                                    AsFoundStandardGroupId = h.serviceScheduleSegment.AsFoundStandardGroupId,
                                    AsLeftStandardGroupId = h.serviceScheduleSegment.AsLeftStandardGroupId,
                                    ServiceNotes = h.serviceScheduleSegment.ServiceNotes,
                                    OptionCount = h.serviceScheduleSegment.ServiceScheduleOptions.Count
                                })
                    .ToListAsync();
        }


        public async Task<List<AssetDueServiceView>> GetAssetSegmentViewsAsync(int[] assetIds)
        {
            // Starts from schedules assigned to the asset (AssetServiceSchedule), so every segment
            // of every assigned schedule is listed, whether or not a service record exists.
            // ClientVendorId and NextServiceDate are selected as null so the rows keep the same
            // columns as GetDueSegmentViewsAsync and map to the same view. Rows are ordered by
            // asset and then by segment id.
            var query = @"select distinct
                _ass.AssetId
                , sss.Id AS ScheduleSegmentId
                , sss.ServiceScheduleId
                , ss.ScheduleName AS ScheduleName
            	, sss.SegmentName AS SegmentName
                , sss.OriginalDueDateBasedOn
                , sss.PastDueGracePeriod
                , sss.DaysAfterDue
                , null ClientVendorId
                , null NextServiceDate

            from AssetServiceSchedule as _ass
            join ServiceSchedule ss on ss.Id=_ass.ServiceScheduleId
            join ServiceScheduleSegment sss on sss.ServiceScheduleId=ss.Id                
            WHERE _ass.AssetId IN (@AssetIds)
            order by _ass.AssetId, sss.Id";
            return await _uow.QueryAsync<AssetDueServiceView>(query, new { AssetIds = assetIds.AsSqlArray() });
        }

        public async Task<List<AssetDueServiceView>> GetDueSegmentViewsByScheduleSegmentIdsAsync(List<int> scheduleSegmentIds)
        {
            // Filters by segment id and follows each schedule to the asset it is assigned to. That
            // assignment's AssetId is matched as an asset system, and one row is returned per
            // component asset of that system, not per system. For example, segment 7 of a schedule
            // assigned to system 10 with components 11 and 12 yields rows (11, 7) and (12, 7).
            // DISTINCT drops any repeated pairs. ClientVendorId and NextServiceDate are null, as
            // in GetAssetSegmentViewsAsync.
            var query = @"
select distinct
    asset.Id as AssetId
    ,sss.Id ScheduleSegmentId
    ,sss.ServiceScheduleId
	,ss.ScheduleName		
	,sss.SegmentName
    ,sss.OriginalDueDateBasedOn
    ,sss.PastDueGracePeriod
    ,sss.DaysAfterDue
	,null ClientVendorId
    ,null NextServiceDate
from AssetServiceSchedule as _ass
join AssetSystemComponent as assetSystemComponent on _ass.AssetId = assetSystemComponent.AssetSystemId
join Asset as asset on assetSystemComponent.AssetComponentId = asset.Id 
join ServiceSchedule ss on ss.Id = _ass.ServiceScheduleId
join ServiceScheduleSegment sss on sss.ServiceScheduleId = ss.Id
where sss.Id IN (@ScheduleSegmentIds)
order by asset.Id, sss.Id";
            return await _uow.QueryAsync<AssetDueServiceView>(query, new { ScheduleSegmentIds = scheduleSegmentIds.AsSqlArray() });
        }

        public async Task<int?> GetScheduleSegmentServiceSiteIdAsync(int serviceScheduleSegmentId)
        {
            // Projects only ServiceSiteId from the query returned by GetEntityAsSource, so a
            // single column is read. When no segment matches, FirstOrDefaultAsync yields null, and
            // the null-conditional in ContinueWith turns that into a null int?.
            return await GetEntityAsSource(serviceScheduleSegmentId)
                            .Select(item => new
                            {
                                item.ServiceSiteId
                            })
                            .FirstOrDefaultAsync()
                            .ContinueWith(item => item.Result?.ServiceSiteId);
        }
    }
}
