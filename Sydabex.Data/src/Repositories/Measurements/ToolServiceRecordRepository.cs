/*
 * Runs one raw SQLite query through the unit of work. For each given asset service record, it
 * returns the asset's tools with their service level, category, existing tool service record id
 * and as-left batch id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Assets;
using Sydabex.Data.Views.Measurements;
using Sydabex.Entities.Assets;

using Microsoft.Data.Sqlite;

namespace Sydabex.Data.Repositories.Measurements
{
	/// <inheritdoc cref="IToolServiceRecordRepository"/>
	internal sealed class ToolServiceRecordRepository : Repository<ToolServiceRecord>, IToolServiceRecordRepository
	{
		private readonly IUnitOfWork _uow;

		/// <summary>
		/// The parameter order here differs from sibling repositories: context first, then the unit
		/// of work.
		/// </summary>
		public ToolServiceRecordRepository(DatabaseContext context, IUnitOfWork uow) : base(context)
		{
			_uow = uow;
		}

		/// <inheritdoc/>
		public async Task<List<ToolServiceUpdateView>> GetToolServiceUpdateViewsAsync(int[] asrIds)
		{
    		// Only original order items are joined, because OriginalOrderItemId must be null, and
    		// only tasks whose availability is InStock count. Each in-stock task adds a row. For
    		// example, a record with one tool and two such tasks yields two rows that share the
    		// same ToolServiceRecordId and AsLeftBatchId. Each LIMIT 1 subquery gives NULL when no
    		// row exists. The id list is spliced into the text through AsSqlArray, while the two
    		// enum values are passed as parameters.
    		return await _uow.QueryAsync<ToolServiceUpdateView>(@"
			    select soi.AssetServiceRecordId 
				, asr.AssetId
				, tool.Id ToolId
				, st.ServiceLevelId
				, sg.ServiceCategoryId
				, scat.CategoryName ServiceCategoryName,

				(select 
				Id
				from ToolServiceRecord _tsr
				where _tsr.AssetServiceRecordId=asr.Id and 
				_tsr.ToolId=tool.Id Limit 1) as ToolServiceRecordId,
				
				(select 
				Id
				from MeasurementBatch _mb 
				where _mb.BatchType=@AsLeftBatchType and 
				_mb.ServiceOrderItemId=soi.Id Limit 1) as AsLeftBatchId

				from AssetServiceRecord as asr
				join ServiceOrderItem soi on asr.Id=soi.AssetServiceRecordId and soi.OriginalOrderItemId is null
				join Tool tool on tool.AssetId = asr.AssetId
				join ServiceOrderItemTask soit on soit.ServiceOrderItemId=soi.Id
				join ServiceTask st on st.Id=soit.ServiceTaskId
				join ServiceLevel sl on sl.Id=st.ServiceLevelId
				join ServiceGroup sg on sg.Id=sl.ServiceGroupId
				join ServiceCategory scat on scat.Id=sg.ServiceCategoryId
				
				where asr.Id In (" + asrIds.AsSqlArray() + @") and soit.Availability=@DefaultAvailability
				order by soi.AssetServiceRecordId, tool.Id"
				, new SqliteParameter("@AsLeftBatchType", MeasurementBatchType.AsLeft)
				, new SqliteParameter("@DefaultAvailability", ServiceTaskAvailability.InStock)
		
			);
		}
	}
}
