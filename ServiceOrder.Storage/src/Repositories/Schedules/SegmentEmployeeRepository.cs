/*
 * Looks up the distinct ids of employees assigned to a set of schedule segments, limited to
 * employees of one company. It queries SegmentEmployee rows through the base repository's Source.
 */
using Microsoft.EntityFrameworkCore;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Schedules;
using ServiceOrderCommon.Storage.Repositories.Schedules.Interfaces;
using System.Linq;
using System.Threading.Tasks;

namespace ServiceOrder.Storage.Repositories.Schedules
{
	public class SegmentEmployeeRepository : BaseOrderRepository<SegmentEmployee>, ISegmentEmployeeRepository
	{
		public SegmentEmployeeRepository(OrderDbContext context) : base(context)
		{
		}

		public async Task<int[]> GetAssignmentIdsAsync(int[] scheduleSegmentIds, int companyId)
		{
			// A null or empty segment list returns an empty array without querying the database.
			if (scheduleSegmentIds == null || !scheduleSegmentIds.Any())
			{
				return new int[] { };
			}

			return await Source
				.Where(item => scheduleSegmentIds.Contains(item.ServiceScheduleSegmentId))
				.Where(item => item.Employee.CompanyId == companyId)
				.Select(item => item.EmployeeId)
				.Distinct()
				.ToArrayAsync();
		}
	}
}
