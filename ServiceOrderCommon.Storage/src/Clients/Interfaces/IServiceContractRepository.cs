/*
 * Adds to the shared int-keyed repository for ServiceContract two lookups: an entity lookup keyed
 * by a client vendor id, and a plain int lookup keyed by a contract id.
 */
using ServiceOrderCommon.Domain.Models.Clients;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Clients.Interfaces
{
    public interface IServiceContractRepository : IBaseOrderRepository<ServiceContract>
    {
        Task<ServiceContract> GetFirstActiveServiceContractAsync(int clientVendorId);

        Task<int> GetPaymentDueGracePeriodAsync(int serviceContractId);
    }
}
