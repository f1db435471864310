/*
 * Produces one summary row per client company for a given domain and token. The client list comes
 * from one of two service calls, chosen by the flag. Its company ids, sorted ascending, then drive
 * three more lookups: employee-assigned order counts, overall order and asset counts, and first
 * and last service order dates. The four service calls run in sequence, each awaited before the
 * next starts. The three result sets are left-joined onto the clients by company id, so a client
 * missing from a lookup still gets a row, with zero counts or null dates.
 */
using Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces;
using Sydabex.Mobile.Synchronization.Storage.Views;
using Sydabex.Sync.Models.Responses.Clients;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Managers
{
    internal sealed class ClientManager : IClientManager
    {
        private readonly ISyncClientsService _syncClientsService;
        public ClientManager(ISyncClientsService syncClientsService)
        {
            _syncClientsService = syncClientsService;
        }

        /// <summary>
        /// Rows come back in the order of the fetched client list, not in the sorted id order,
        /// because GroupJoin and SelectMany keep the outer sequence's order.
        /// </summary>
        public async Task<List<ClientInfoView>> RequestClientsDataAsync(string domain, string token, bool isOnlyWithAssignedOrders)
        {
            List<ClientCompanyNameResponse> clients;

            // When true, only the companies returned by the assigned-orders call are summarized;
            // otherwise the full list of company names is fetched.
            if (isOnlyWithAssignedOrders)
            {
                clients = await _syncClientsService.GetClientCompanyWithOrderAssignedAsync(domain, token);
            }
            else
            {
                clients = await _syncClientsService.GetClientCompanyNamesResponsesAsync(domain, token);
            }

            // Ids are sorted but not deduplicated. An empty client list still issues the three
            // lookups with an empty array and returns an empty list.
            var clientIds = clients
                .Select(item => item.ClientCompanyId)
                .OrderBy(item => item)
                .ToArray();

            var employeeAssignedOrdersAndAssetsCount = await _syncClientsService
                .GetGetEmployeeAssignedOrdersCountAsync(domain, token, clientIds);

            var clientOrderAndAssetsCount = await _syncClientsService
                .GetClientOrdersAndAssetsCountAsync(domain, token, clientIds);

            var firstAndLastClientOrderDates = await _syncClientsService
                .GetFirstAndLastClientOrderDatesAsync(domain, token, clientIds);

            // Each GroupJoin followed by SelectMany over DefaultIfEmpty is a left outer join, and
            // each level wraps the previous anonymous object, which is why the e.e.e chains
            // appear. If a lookup holds two entries for one company id, that client gets two rows.
            // If it holds none, the default null turns the counts into 0 through ?? and leaves the
            // dates null.
            return clients
                .GroupJoin(
                    clientOrderAndAssetsCount,
                    client => client.ClientCompanyId,
                    generalOrdersAndAssetsCount => generalOrdersAndAssetsCount.ClientCompanyId,
                    (client, generalOrdersAndAssetsCountJoin) => new { client, generalOrdersAndAssetsCountJoin })
                .SelectMany(
                    e => e.generalOrdersAndAssetsCountJoin.DefaultIfEmpty(),
                    (e, generalOrdersAndAssetsCount) => new { e, generalOrdersAndAssetsCount })
                .GroupJoin(
                    firstAndLastClientOrderDates,
                    e => e.e.client.ClientCompanyId,
                    firstAndLastClientOrderDate => firstAndLastClientOrderDate.ClientCompanyId,
                    (e, firstAndLastClientOrderDateJoin) => new { e, firstAndLastClientOrderDateJoin })
                .SelectMany(
                    e => e.firstAndLastClientOrderDateJoin.DefaultIfEmpty(),
                    (e, firstAndLastClientOrderDate) => new { e, firstAndLastClientOrderDate })
                .GroupJoin(
                    employeeAssignedOrdersAndAssetsCount,
                    e => e.e.e.e.client.ClientCompanyId,
                    employeeAssignedOrdersCountResponse => employeeAssignedOrdersCountResponse.ClientCompanyId,
                    (e, employeeAssignedOrdersCountResponseJoin) => new { e, employeeAssignedOrdersCountResponseJoin })
                .SelectMany(
                    e => e.employeeAssignedOrdersCountResponseJoin.DefaultIfEmpty(),
                    (e, employeeAssignedOrdersCountResponse) => new ClientInfoView
                    {
                        ClientCompanyId = e.e.e.e.e.client.ClientCompanyId,
                        AssetsCount = e.e.e.e.generalOrdersAndAssetsCount?.AssetsCount ?? 0,
                        OrdersCount = e.e.e.e.generalOrdersAndAssetsCount?.OrdersCount ?? 0,
                        CompanyName = e.e.e.e.e.client.ClientCompanyName,
                        IsCurrentEmployeeHaveOrdersAssignment = e.e.e.e.e.client.IsCurrentEmployeeHaveOrdersAssignment,
                        ProcessingOrdersAssignedToEmployeeCount = employeeAssignedOrdersCountResponse?.OrdersCount ?? 0,
                        FirstServiceOrderCreatedOnUtc = e.e.firstAndLastClientOrderDate?.FirstServiceOrderCreatedOnUtc,
                        LastServiceOrderCreatedOnUtc = e.e.firstAndLastClientOrderDate?.LastServiceOrderCreatedOnUtc,
                    })
                .ToList();
        }
    }
}
