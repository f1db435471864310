/*
 * Finds when an asset's service-schedule segment is next due, and the segment a schedule starts
 * on. The due date comes from the latest completed service record for that asset and segment. When
 * no such record exists, it falls back to the asset's initial service date for that segment. Both
 * date lookups run raw SQL through the unit of work, while the segment lookup queries the Entity
 * Framework Source set.
 */
using System.Data.SqlTypes;
using Microsoft.EntityFrameworkCore;
using Microsoft.Data.Sqlite;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Assets;
using Sydabex.Data.Views.AssetServiceRecords;
using Sydabex.Entities.Schedules;

namespace Sydabex.Data.Repositories.Assets
{
    /// <summary>
    /// class <c>AssetServiceScheduleRepository</c> models the respository for the Asset Service Schedule entity.
    /// </summary>
    internal sealed class AssetServiceScheduleRepository : Repository<AssetServiceSchedule>, IAssetServiceScheduleRepository
    {
        /// <summary>
        /// Unit of work used only for the raw SQL due-date queries; the database context goes to
        /// the base repository.
        /// </summary>
        private readonly IUnitOfWork _uow;

        public AssetServiceScheduleRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
        {
            _uow = uow;
        }

        public async Task<DateTime?> GetAssetItemDueDateAsync(int assetId, int serviceScheduleSegmentId, int assetServiceRecordId)
        {
            // Only records with ResultStatus above zero and a ServiceDate count, newest
            // ServiceDate first with the higher id breaking ties; the record whose id is passed in
            // is left out, so it never supplies its own due date.
            AssetItemDueDateView? result = await _uow.QueryFirstAsync<AssetItemDueDateView>(
@"
               select 
                    asr.NextServiceDate as AssetItemDueDate
                        from AssetServiceRecord as asr
	                where asr.AssetId=@AssetId
				        and asr.ServiceScheduleSegmentId = @ServiceScheduleSegmentId
				        and asr.ResultStatus > 0
				        and asr.ServiceDate is not null
                        and asr.Id != @AssetServiceRecordId
		
			        order by asr.ServiceDate desc, asr.id desc limit 1",
                 new SqliteParameter("AssetId", assetId),
                 new SqliteParameter("ServiceScheduleSegmentId", serviceScheduleSegmentId),
                 new SqliteParameter("AssetServiceRecordId", assetServiceRecordId));
            
            // Reached when no other qualifying record exists; takes the earliest
            // InitialServiceDate among this asset's schedules whose initial segment is the one
            // asked for.
            if (result == null)
            {
                result = await _uow.QueryFirstAsync<AssetItemDueDateView>(
                $@"
select 
    ass.InitialServiceDate as AssetItemDueDate
from AssetServiceSchedule as ass
where 
    ass.InitialSegmentId = @ServiceScheduleSegmentId and
    ass.AssetId = @AssetId
order by ass.InitialServiceDate limit 1 ",
                  new SqliteParameter("AssetId", assetId),
                  new SqliteParameter("ServiceScheduleSegmentId", serviceScheduleSegmentId));
            } // If it is the first service date
            // A missing row gives null because the lifted comparison with null is false; a date
            // below SqlDateTime.MinValue, such as a default DateTime.MinValue, is also returned as
            // null.
            return result?.AssetItemDueDate >= (DateTime)SqlDateTime.MinValue ? result.AssetItemDueDate : null;
        }

        /// <summary>
        /// No ordering is applied, so if several schedules match, which row supplies the segment id
        /// is left to the database.
        /// </summary>
        public async Task<int?> GetAssetInitialScheduleSegmentIdAsync(int assetId, int serviceScheduleId)
        {
            return await Source.Where(item => item.AssetId == assetId).Where(item => item.ServiceScheduleId == serviceScheduleId).Select(item => item.InitialSegmentId).FirstOrDefaultAsync();
        }
    }
}
