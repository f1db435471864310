/*
 * Declares one batch view query over schedule segment ids. Unlike its neighbours, it does not
 * inherit the shared base, so it has no Source, find, add or remove members.
 */
using ServiceOrderCommon.Storage.Repositories.Schedules.Views;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Schedules.Interfaces
{
    public interface IServiceScheduleOptionRepository
    {
        Task<List<ScheduleOptionView>> GetScheduleOptionViewsAsync(int[] scheduleSegmentIds);
    }
}
