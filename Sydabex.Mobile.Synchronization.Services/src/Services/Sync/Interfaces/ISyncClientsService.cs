/*
 * Declares public Get calls that take domain then token, the reverse of the DataRequest
 * interfaces' token, domain order. Both are strings, so swapped arguments still compile. The calls
 * return plain lists rather than RestResponse wrappers, and none accepts a CancellationToken.
 */
using Sydabex.Core.Utils;
using Sydabex.Sync.Models.Responses.Clients;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces
{
    public interface ISyncClientsService
    {
        Task<List<ClientCompanyNameResponse>> GetClientCompanyNamesResponsesAsync(string domain, string token);

        /// <summary>
        /// These three queries take a collection of client ids and a takeRecords limit. The limit
        /// defaults to Constants.SyncDefaultTakeRecords when omitted.
        /// </summary>
        Task<List<EmployeeAssignedOrdersCountResponse>> GetGetEmployeeAssignedOrdersCountAsync(string domain, string token,
            ICollection<int> clientIds, int takeRecords = Constants.SyncDefaultTakeRecords);

        Task<List<ClientOrdersAndAssetsCountResponse>> GetClientOrdersAndAssetsCountAsync(string domain, string token,
            ICollection<int> clientIds, int takeRecords = Constants.SyncDefaultTakeRecords);

        Task<List<FirstAndLastClientOrderDateResponse>> GetFirstAndLastClientOrderDatesAsync(string domain, string token,
            ICollection<int> clientIds, int takeRecords = Constants.SyncDefaultTakeRecords);

        Task<List<ClientCompanyNameResponse>> GetClientCompanyWithOrderAssignedAsync(string domain, string token);
    }
}
