using ServiceOrderCommon.Domain.Models.Schedules;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;

namespace ServiceOrderCommon.Storage.Repositories.Schedules.Interfaces
{
    /// <summary>
    /// Storage contract for service schedules; all access goes through the base repository.
    /// </summary>
    public interface IServiceScheduleRepository : IBaseOrderRepository<ServiceSchedule>
    {
    }
}
