/*
 * Declares the data-access contract for ServiceScheduleSegment entities on top of the generic
 * IRepository<ServiceScheduleSegment>, adding asynchronous reads that return view or projection
 * types instead of entities. Lookups are keyed by an asset, a schedule, a single segment, or
 * batches of ids passed as int arrays.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Assets;
using Sydabex.Data.Views.Schedules;
using Sydabex.Entities.Schedules;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Shared.Views;
using Sydabex.Core.Views;
namespace Sydabex.Data.Repositories.Interfaces.Schedules
{
    public interface IServiceScheduleSegmentRepository : IRepository<ServiceScheduleSegment>
    {
        /// <summary>
        /// Takes the same arguments as GetScheduleSegmentItemsAsync but returns ServiceScheduleView
        /// records instead of ScheduleSegmentItem records.
        /// </summary>
        Task<List<ServiceScheduleView>> GetScheduleSegmentItemViewsAsync(int assetId, bool clientIsSponsored);
        Task<List<ServiceSegmentView>> GetServiceSegmentViewsByScheduleIdAsync(int serviceSegmentId);
        Task<List<AssetDueServiceView>> GetDueSegmentViewsAsync(int[] assetIds);
        Task<List<NextServiceTaskView>> GetNextServiceTasksAsync(int serviceScheduleId, int assetId);
        Task<SegmentInformationView> GetSegmentInformationViewAsync(int scheduleSegmentId);
        Task<List<ScheduleSegmentItem>> GetScheduleSegmentItemsAsync(int assetId, bool clientIsSponsored);
        /// <summary>
        /// Returns an int-to-int mapping built from the given segment ids, so a caller can resolve
        /// a whole batch in one call.
        /// </summary>
        Task<Dictionary<int, int>> GetServiceScheduleIdsDictionaryAsync(int[] serviceScheduleSegmentIds);
        Task<List<ScheduleSegmentShortInfo>> GetScheduleSegmentShortInfoListAsync(int serviceScheduleId);
        Task<ScheduleSegmentUpdateView> GetScheduleSegmentUpdateViewAsync(int scheduleSegmentId);
        Task<List<AssetSegmentDueView>> GetAssetSegmentDueViewsAsync(int[] serviceScheduleIds);
        Task<List<SegmentLightView>> GetSegmentLightViewsAsync(int serviceScheduleId);
    }
}
