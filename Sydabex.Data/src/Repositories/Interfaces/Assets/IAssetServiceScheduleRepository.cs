/*
 * Declares schedule data access with two nullable asynchronous lookups: a due date for an asset,
 * schedule segment and service record, and an initial segment id for an asset under a schedule.
 */
using System.Data.SqlTypes;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.AssetServiceRecords;
using Sydabex.Entities.Schedules;

namespace Sydabex.Data.Repositories.Interfaces.Assets
{
    public interface IAssetServiceScheduleRepository : IRepository<AssetServiceSchedule>
    {
        Task<DateTime?> GetAssetItemDueDateAsync(int assetId, int serviceScheduleSegmentId, int assetServiceRecordId);

        Task<int?> GetAssetInitialScheduleSegmentIdAsync(int assetId, int serviceScheduleId);
    }
}
