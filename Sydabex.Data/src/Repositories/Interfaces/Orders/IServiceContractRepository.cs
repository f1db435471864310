/*
 * Extends the ServiceContract repository with two lookups: one ServiceContract entity for a client
 * vendor id, and an int grace period for a contract id.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Orders;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Orders;

public interface IServiceContractRepository : IRepository<ServiceContract>
{
    Task<ServiceContract> GetFirstActiveServiceContractAsync(int clientVendorId);
    /// <summary>
    /// Returns a plain int, so the contract has no null to signal a missing contract.
    /// </summary>
    Task<int> GetPaymentDueGracePeriodAsync(int serviceContractId);
}
