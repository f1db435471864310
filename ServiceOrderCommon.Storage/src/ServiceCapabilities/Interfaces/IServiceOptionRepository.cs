using ServiceOrderCommon.Domain.Models.ServiceCapabilities;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;

namespace ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Interfaces
{
    /// <summary>
    /// Storage contract for service options; all access goes through the base repository.
    /// </summary>
    public interface IServiceOptionRepository : IBaseOrderRepository<ServiceOption>
    {
    }
}
