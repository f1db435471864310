/*
 * Reports which service options are attached to given schedule segments, as distinct pairs of
 * segment id and option id. Options that are deleted are left out, and so are options whose
 * service group is deleted.
 */
using Microsoft.EntityFrameworkCore;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Schedules;
using ServiceOrderCommon.Storage.Repositories.Schedules.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Schedules.Views;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ServiceOrder.Storage.Repositories.Schedules
{
	public class ServiceScheduleOptionRepository : BaseOrderRepository<ServiceScheduleOption>, IServiceScheduleOptionRepository
	{
		public ServiceScheduleOptionRepository(OrderDbContext context) : base(context)
		{
		}

		public async Task<List<ScheduleOptionView>> GetScheduleOptionViewsAsync(int[] scheduleSegmentIds)
		{
			// Distinct runs in the database, so a segment linked to the same option by several
			// rows still yields one pair.
			return await Source
				.Where(item => scheduleSegmentIds.Contains(item.ServiceScheduleSegmentId))
				.Where(item => !item.ServiceOption.IsDeleted)
				.Where(item => !item.ServiceOption.ServiceGroup.IsDeleted)
				.Select(item => new ScheduleOptionView
				{
					ServiceScheduleSegmentId = item.ServiceScheduleSegmentId,
					ServiceOptionId = item.ServiceOptionId
				})
				.Distinct()
				.ToListAsync();
		}
	}
}
