/*
 * Fetches client company sync data from the server for a given domain. The two name-list methods
 * each send one GET to a fixed path under the domain's base URL. The three count and date methods
 * instead hand a collection of client ids to ProcessInParallel, along with a take size, a request
 * callback and a key selector. That callback goes through RequestDataAsync, which posts a take
 * size and a start and end client id. Every request uses the one injected rest service, and
 * AddToken is called on it with the caller's token before each request.
 */
using Sydabex.Core.Utils;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Domain.BaseSyncModels;
using Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces;
using Sydabex.Sync.Models.Responses.Clients;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static Sydabex.Core.Utils.ParallelExtensions;

namespace Sydabex.Mobile.Synchronization.Services.Services.Sync
{
    internal class SyncClientsService : ISyncClientsService
    {
        private readonly IRestService _restService;

        public SyncClientsService(IRestService restService)
        {
            _restService = restService;
        }

        /// <summary>
        /// Returns client company names from one GET. The token is added first so this request
        /// carries it, and Data is returned only after CheckIsSuccessStatusCode has run on the
        /// response.
        /// </summary>
        public async Task<List<ClientCompanyNameResponse>> GetClientCompanyNamesResponsesAsync(string domain, string token)
        {
            this._restService.AddToken(token);

            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/clientCompanyNames";

            RestResponse<List<ClientCompanyNameResponse>> response = await this._restService.GetAsync<List<ClientCompanyNameResponse>>(url);

            response.CheckIsSuccessStatusCode();

            return response.Data;
        }

        /// <summary>
        /// Same flow as GetClientCompanyNamesResponsesAsync, against the path for client companies
        /// with assigned orders.
        /// </summary>
        public async Task<List<ClientCompanyNameResponse>> GetClientCompanyWithOrderAssignedAsync(string domain, string token)
        {
            this._restService.AddToken(token);

            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/clientCompanyWithAssignedOrders";

            RestResponse<List<ClientCompanyNameResponse>> response = await this._restService.GetAsync<List<ClientCompanyNameResponse>>(url);

            response.CheckIsSuccessStatusCode();

            return response.Data;
        }

        /// <summary>
        /// Unlike the two GET methods, this method adds no token itself; RequestDataAsync adds it
        /// for each request made through the callback. takeRecords defaults to
        /// Constants.SyncDefaultTakeRecords and is passed to ProcessInParallel as is.
        /// </summary>
        public async Task<List<EmployeeAssignedOrdersCountResponse>> GetGetEmployeeAssignedOrdersCountAsync(string domain, string token, ICollection<int> clientIds, int takeRecords = Constants.SyncDefaultTakeRecords)
        {
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/employeeAssignedClientOrdersCount";

            // The callback captures url and token, so ProcessInParallel only has to supply the
            // take size and the client id range for each request.
            async Task<List<EmployeeAssignedOrdersCountResponse>> requestApi(int take, int startFromId, int endWithId) => await this.RequestDataAsync<EmployeeAssignedOrdersCountResponse>(take, startFromId, endWithId, url, token);

            // Key selector handed to ProcessInParallel; it reads the ClientCompanyId of each
            // returned item.
            int getKeyFunc(EmployeeAssignedOrdersCountResponse item) => item.ClientCompanyId;

            return await clientIds.ProcessInParallel<EmployeeAssignedOrdersCountResponse, int>(takeRecords, requestApi, getKeyFunc);
        }

        /// <summary>
        /// Same pattern as GetGetEmployeeAssignedOrdersCountAsync, posting to the orders-and-assets
        /// count path.
        /// </summary>
        public async Task<List<ClientOrdersAndAssetsCountResponse>> GetClientOrdersAndAssetsCountAsync(string domain, string token, ICollection<int> clientIds, int takeRecords = Constants.SyncDefaultTakeRecords)
        {
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/clientOrdersAssetsCount";

            async Task<List<ClientOrdersAndAssetsCountResponse>> requestApi(int take, int startFromId, int endWithId) => await this.RequestDataAsync<ClientOrdersAndAssetsCountResponse>(take, startFromId, endWithId, url, token);

            int getKeyFunc(ClientOrdersAndAssetsCountResponse item) => item.ClientCompanyId;

            return await clientIds.ProcessInParallel<ClientOrdersAndAssetsCountResponse, int>(takeRecords, requestApi, getKeyFunc);
        }
        /// <summary>
        /// Same pattern again, posting to the first-and-last order dates path.
        /// </summary>
        public async Task<List<FirstAndLastClientOrderDateResponse>> GetFirstAndLastClientOrderDatesAsync(string domain, string token, ICollection<int> clientIds, int takeRecords = Constants.SyncDefaultTakeRecords)
        {
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/firstAndLastClientOrderDates";

            async Task<List<FirstAndLastClientOrderDateResponse>> requestApi(int take, int startFromId, int endWithId) => await this.RequestDataAsync<FirstAndLastClientOrderDateResponse>(take, startFromId, endWithId, url, token);

            int getKeyFunc(FirstAndLastClientOrderDateResponse item) => item.ClientCompanyId;

            return await clientIds.ProcessInParallel<FirstAndLastClientOrderDateResponse, int>(takeRecords, requestApi, getKeyFunc);
        }

        /// <summary>
        /// Posts one range request with Take, StartFromClientId and EndWithClientId in a
        /// RequestClientDataModel body. It returns the response list only after the status check.
        /// </summary>
        private async Task<List<TResult>> RequestDataAsync<TResult>(int take, int startFromClientId, int endWithClientId, string url, string token)
        {
            var requestModel = new RequestClientDataModel
            {
                Take = take,
                StartFromClientId = startFromClientId,
                EndWithClientId = endWithClientId
            };
            // The token is added on every call here because the three range methods add none
            // themselves.
            this._restService.AddToken(token);
            var response = await this._restService.PostAsync<List<TResult>>(url, requestModel);
            response.CheckIsSuccessStatusCode();

            return response.Data;
        }
    }
}
