/*
 * Adds to the shared int-keyed repository for SegmentEmployee one query that takes an array of
 * schedule segment ids and a company id and returns an int array.
 */
using ServiceOrderCommon.Domain.Models.Schedules;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Schedules.Interfaces
{
    public interface ISegmentEmployeeRepository : IBaseOrderRepository<SegmentEmployee>
    {
        Task<int[]> GetAssignmentIdsAsync(
            int[] scheduleSegmentIds, int companyId);
    }
}
