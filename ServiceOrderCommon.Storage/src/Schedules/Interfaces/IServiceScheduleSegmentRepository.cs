/*
 * Extends the shared int-keyed repository for ServiceScheduleSegment with view queries keyed by
 * arrays of schedule, asset or segment ids, plus one site id lookup for a single segment.
 */
using Sydabex.Core.Shared.Views;
using ServiceOrderCommon.Domain.Models.Schedules;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Schedules.Views;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Schedules.Interfaces
{
    public interface IServiceScheduleSegmentRepository : IBaseOrderRepository<ServiceScheduleSegment>
    {
        Task<List<AssetSegmentDueView>> GetAssetSegmentDueViewsAsync(int[] serviceScheduleIds);

        Task<List<AssetDueServiceView>> GetDueSegmentViewsAsync(int[] assetIds);

        Task<List<SegmentServiceView>> GetSegmentServiceViewsAsync(int[] segmentIds);

        Task<List<AssetDueServiceView>> GetAssetSegmentViewsAsync(int[] assetIds);

        /// <summary>
        /// Takes a List&lt;int&gt; where its neighbours take int[], so a caller holding an array
        /// must convert it first, for example with ToList().
        /// </summary>
        Task<List<AssetDueServiceView>> GetDueSegmentViewsByScheduleSegmentIdsAsync(
            List<int> scheduleSegmentIds
        );

        /// <summary>
        /// Like the member of the same name on IAssetServiceScheduleRepository, this returns int?,
        /// but it is keyed by one segment id instead of an asset id and a vendor company id.
        /// </summary>
        Task<int?> GetScheduleSegmentServiceSiteIdAsync(int serviceScheduleSegmentId);
    }
}
