/*
 * Calls the company-related sync routes of a server chosen by domain and pushes local employee and
 * address changes back. Most methods set the token on the RestService inherited from
 * HttpBaseService, POST the caller's SyncRequest to /api/sync/<route> and return the raw
 * RestResponse. The two GET methods, for order and asset counts and for first and last order
 * dates, check the status and unwrap the data. AddAddressesAsync hands the upload to the base
 * class's AddItemsAsync. UpdateEmployeeAsync reads dirty employees from the unit of work, posts
 * them, then clears and commits their dirty state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Sync;
using Sydabex.Core.Lib.Sync.Entities.Put.ServerOutput;
using Sydabex.Core.Utils;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;
using Sydabex.Mobile.Synchronization.Services.Extensions;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Sync.Models.Post.Companies;
using Sydabex.Sync.Models.Put.Companies;
using Sydabex.Sync.Models.Responses.Commons;
using Sydabex.Sync.Models.Responses.Companies;
using Sydabex.Sync.Models.Responses.Levels;
using Sydabex.Sync.Models.Responses.Clients;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest
{
    /// <summary>
    /// Gets its rest service through HttpBaseService, where it is exposed as RestService, and also
    /// holds the sync unit of work, which only UpdateEmployeeAsync uses.
    /// </summary>
    internal sealed class CompanyService : HttpBaseService, ICompanyService
    {
        /// <summary>
        /// Gives access to the local repositories; changes made through it, such as clearing dirty
        /// employees, are committed by CompleteAsync.
        /// </summary>
        private readonly ISyncUnitOfWork _uow;

        /// <summary>
        /// Passes the rest service to the base class, which exposes it as RestService.
        /// </summary>
        public CompanyService(IRestService restService, ISyncUnitOfWork uow) : base(restService)
        {
            _uow = uow;
        }

        /// <summary>
        /// Like the other lookup methods here, this posts the SyncRequest unchanged to one fixed
        /// route and returns the RestResponse without checking its status, so callers must inspect
        /// success themselves.
        /// </summary>
        public async Task<RestResponse<List<AddressResponse>>> GetCompanyAddressesAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/CompanyAddresses";
            return await RestService.PostAsync<List<AddressResponse>>(url, body, cancellationToken: cancellationToken);
        }
        public async Task<RestResponse<List<ClientVendorResponse>>> GetClientVendorsAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ClientVendors";
            return await RestService.PostAsync<List<ClientVendorResponse>>(url, body, cancellationToken: cancellationToken);
        }
        public async Task<RestResponse<List<DepartmentResponse>>> GetDepartmentsAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/Departments";
            return await RestService.PostAsync<List<DepartmentResponse>>(url, body, cancellationToken: cancellationToken);
        }
        public async Task<RestResponse<List<EmployeeDepartmentResponse>>> GetEmployeeDepartmentsAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/EmployeeDepartments";
            return await RestService.PostAsync<List<EmployeeDepartmentResponse>>(url, body, cancellationToken: cancellationToken);
        }
        public async Task<RestResponse<List<EmployeeResponse>>> GetEmployeesAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/employees";
            return await RestService.PostAsync<List<EmployeeResponse>>(url, body, cancellationToken: cancellationToken);
        }
        public async Task<RestResponse<List<CompanyResponse>>> GetCompaniesAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/companies";
            return await RestService.PostAsync<List<CompanyResponse>>(url, body, cancellationToken: cancellationToken);
        }
        public async Task<RestResponse<List<AreaResponse>>> GetAreasAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/Areas";
            return await RestService.PostAsync<List<AreaResponse>>(url, body, cancellationToken: cancellationToken);
        }
        public async Task<RestResponse<List<ClassificationResponse>>> GetClassificationsAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/Classifications";
            return await RestService.PostAsync<List<ClassificationResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Named for service-order work statuses, but it calls the WorkStatusLookup route.
        /// </summary>
        public async Task<RestResponse<List<WorkStatusLookupResponse>>> GetServiceOrderWorkStatusesAsync(SyncRequest body,
            string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/WorkStatusLookup";
            return await RestService.PostAsync<List<WorkStatusLookupResponse>>(url, body, cancellationToken: cancellationToken);
        }
        /// <summary>
        /// Returns the same AddressResponse type as GetCompanyAddressesAsync but from the
        /// ClientVendorAddresses route, so the caller must keep the two result lists apart.
        /// </summary>
        public async Task<RestResponse<List<AddressResponse>>> GetClientVendorAddressesAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ClientVendorAddresses";
            return await RestService.PostAsync<List<AddressResponse>>(url, body, cancellationToken: cancellationToken);
        }


        public async Task<RestResponse<List<TechniqueResponse>>> GetTechniquesAsync(SyncRequest body, string token, string domain,
            CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/Techniques";
            return await RestService.PostAsync<List<TechniqueResponse>>(url, body, cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<CertificationResponse>>> GetCertificationsAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/Certifications";
            return await RestService.PostAsync<List<CertificationResponse>>(url, body, cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<CertificationCapabilityResponse>>> GetCertificationCapabilitiesAsync(
            SyncRequest body,
            string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/CertificationCapabilities";
            return await RestService.PostAsync<List<CertificationCapabilityResponse>>(url, body,
                cancellationToken: cancellationToken);
        }



        /// <summary>
        /// Uploads new addresses by wrapping the items in a PutModel with the last sync time (null
        /// allowed) and the session timestamp. It then hands them to the base class's AddItemsAsync
        /// with a route that has no leading slash, and it passes the token on rather than setting
        /// it here.
        /// </summary>
        public async Task<List<NewItem>> AddAddressesAsync(List<Address> items, string token, string domain,
            DateTime? lastSyncOnUtc, DateTime sessionId,
            CancellationToken cancellationToken = default)
        {
            var body = new PutModel<Address>(lastSyncOnUtc, items, sessionId);
            return await AddItemsAsync(body, token, domain, "api/sync/addresses", cancellationToken);
        }

        /// <summary>
        /// Pushes locally changed employees to the server, then clears their dirty state in the
        /// local store. When no employee is dirty it does nothing and sends no request.
        /// </summary>
        public async Task UpdateEmployeeAsync(string token, string domain, CancellationToken cancellationToken = default)
        {
            var dirtyEmployees = await _uow.EmployeeRepository.GetDirtyAsync();
            // Returning here means no token is set and nothing is posted.
            if (!dirtyEmployees.Any()) return;

            RestService.AddToken(token);
            // Sent as an object with a single list property that holds every dirty employee mapped
            // to the Post Employee model, so all changes go in one request.
            var body = new
            {
                list = dirtyEmployees.Select(SydabexMapper.Map<Sydabex.Sync.Models.Post.Companies.Employee>).ToList()
            };
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/EmployeeForms";
            var response = await RestService.PostAsync<string>(url, body, cancellationToken: cancellationToken);
            // The status is checked before the local flags are cleared; the clearing below runs
            // only after the post and this check have returned.
            response.CheckIsSuccessStatusCode();

            // Clears only the ids of the employees read above and sent in this request.
            await _uow.EmployeeRepository.FinishDirtyAsync(dirtyEmployees.SelectIds());
            // Commits the unit of work so the cleared dirty state is persisted.
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Takes domain before token, the reverse of the other methods, so positional callers must
        /// keep that order. It issues a GET with no body and no cancellation token, checks the
        /// status and returns only the data.
        /// </summary>
        public async Task<List<CompanyOrdersAndAssetsCountResponse>> GetCompanyOrdersAndAssetsCountAsync(string domain, string token)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/GetCompanyOrdersAndAssetsCount";
            var response = await RestService.GetAsync<List<CompanyOrdersAndAssetsCountResponse>>(url);
            response.CheckIsSuccessStatusCode();
            return response.Data;
        }


        /// <summary>
        /// Same shape as GetCompanyOrdersAndAssetsCountAsync: domain comes first, the GET takes no
        /// cancellation token, the status is checked and only the data is returned.
        /// </summary>
        public async Task<List<CompanyFirstAndLastOrderDateResponse>> GetCompanyFirstAndLastOrderDatesAsync(string domain, string token)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/GetCompanyFirstAndLastOrderDates";
            var response = await RestService.GetAsync<List<CompanyFirstAndLastOrderDateResponse>>(url);
            response.CheckIsSuccessStatusCode();
            return response.Data;
        }
        /// <summary>
        /// Settings are fetched with the same post-and-return pattern as the lookups above, on the
        /// settings route.
        /// </summary>
        public async Task<RestResponse<List<SettingResponse>>> GetSettingsAsync(SyncRequest body,
            string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/settings";
            return await RestService.PostAsync<List<SettingResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// The name is singular, but the method returns the whole ClientClasses list.
        /// </summary>
        public async Task<RestResponse<List<ClientClassResponse>>> GetClientClassAsync(SyncRequest body,
            string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ClientClasses";
            return await RestService.PostAsync<List<ClientClassResponse>>(url, body, cancellationToken: cancellationToken);
        }
        
        /// <summary>
        /// The name is singular, but the method returns the whole ClientAreas list.
        /// </summary>
        public async Task<RestResponse<List<ClientAreaResponse>>> GetClientAreaAsync(SyncRequest body,
            string token,
            string domain, CancellationToken cancellationToken = default)
        {
            RestService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ClientAreas";
            return await RestService.PostAsync<List<ClientAreaResponse>>(url, body, cancellationToken: cancellationToken);
        }
        
    }
}
