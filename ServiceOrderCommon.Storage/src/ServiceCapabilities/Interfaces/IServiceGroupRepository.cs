/*
 * Adds to the shared int-keyed repository for ServiceGroup one lookup that maps a service group id
 * to a string.
 */
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Interfaces
{
    public interface IServiceGroupRepository : IBaseOrderRepository<ServiceGroup>
    {
        Task<string> GetServiceGroupNameAsync(int serviceGroupId);
    }
}
