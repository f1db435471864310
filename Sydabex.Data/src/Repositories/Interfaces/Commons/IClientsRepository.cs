/*
 * Declares client data access over IRepository<Client>. Each lookup pairs one or more client
 * company ids with a single vendor company id and returns a client, a client list or an id array.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Commons;

namespace Sydabex.Data.Repositories.Interfaces.Commons
{
    public interface IClientsRepository : IRepository<Client>
    {
        Task<Client> GetClientAsync(int clientCompanyId, int vendorCompanyId);

        Task<List<Client>> GetExistingClientsAsync(IEnumerable<int> clientCompanyIds, int vendorCompanyId);

        Task<int[]> GetExistingClientIdsAsync(IEnumerable<int> clientCompanyIds, int vendorCompanyId);
    }
}
