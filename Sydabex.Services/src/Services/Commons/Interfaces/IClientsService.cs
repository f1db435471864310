/*
 * Controls which client companies are synchronized and adds new client companies.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Services.Services.Commons.Interfaces
{
    public interface IClientsService
    {
        Task UpdateClientSynchronizationFlagAsync(int clientCompanyId, bool needSynchronize);
        /// <summary>
        /// Applies one flag to many clients at once; the method above sets it for one client.
        /// </summary>
        Task SynchronizeAllClientsAsync(IEnumerable<int> clientCompanyIds, bool shouldSynchronize);

        Task AddNewClientsAsync(IEnumerable<int> clientCompanyIds);
    }
}
