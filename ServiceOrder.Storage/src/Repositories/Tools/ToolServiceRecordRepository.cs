/*
 * Produces update rows linking asset service records to tools, service levels and service
 * categories. A single raw SQL query runs through the unit of work, with enum values passed as
 * integer parameters. There is one row per combination of original order item, tool on the
 * record's asset, and task of default availability.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Extensions;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Tools;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.Tools.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Tools.Views;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ServiceOrder.Storage.Repositories.Tools
{
	public class ToolServiceRecordRepository : BaseOrderRepository<ToolServiceRecord>, IToolServiceRecordRepository
	{
		private readonly IOrderUnitOfWork _uow;

		public ToolServiceRecordRepository(OrderDbContext context, IOrderUnitOfWork uow)
			: base(context)
		{
			_uow = uow;
		}

		public async Task<List<ToolServiceUpdateView>> GetToolServiceUpdateViewsAsync(int[] asrIds)
		{
			// Order items with OriginalOrderItemId set are excluded. Each correlated subquery
			// returns null when no tool service record or as-left batch exists. When several
			// exist, Limit 1 takes one without a defined order. Record ids are written into the IN
			// list by AsSqlArray, and rows are sorted by record and then by tool.
			return await _uow.QueryAsync<ToolServiceUpdateView>($@"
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
    
				where asr.Id In ({asrIds.AsSqlArray()}) and soit.Availability=@DefaultAvailability
				order by soi.AssetServiceRecordId, tool.Id",
				new
				{
					AsLeftBatchType = (int)Sydabex.Core.Lib.Enums.MeasurementBatchType.AsLeft,
					DefaultAvailability = (int)Sydabex.Core.Lib.Enums.ServiceTaskAvailability.Default
				});
		}
	}
}
