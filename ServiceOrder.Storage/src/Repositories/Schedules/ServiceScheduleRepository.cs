/*
 * Exposes ServiceSchedule entities over the OrderDbContext through the shared order repository
 * base, with no queries of its own.
 */
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Schedules;
using ServiceOrderCommon.Storage.Repositories.Schedules.Interfaces;

namespace ServiceOrder.Storage.Repositories.Schedules
{
	public class ServiceScheduleRepository : BaseOrderRepository<ServiceSchedule>, IServiceScheduleRepository
	{
		public ServiceScheduleRepository(OrderDbContext context) : base(context)
		{
		}
	}
}
