/*
 * Declares company-side calls for addresses, client vendors, departments, employees, areas,
 * certifications, settings and similar reference lists. Most members are Get methods that take a
 * SyncRequest body, a token and a domain, and resolve to a RestResponse of a response list.
 * AddAddressesAsync has the same shape as the asset Add methods, and UpdateEmployeeAsync takes
 * only a token and a domain and returns no result. Two count and date queries take domain and
 * token in that order and accept no cancellation token.
 */
using Sydabex.Core.Lib.Sync.Entities.Put.ServerOutput;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Sync.Models.Put.Companies;
using Sydabex.Sync.Models.Responses.Clients;
using Sydabex.Sync.Models.Responses.Commons;
using Sydabex.Sync.Models.Responses.Companies;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces
{
    public interface ICompanyService
    {
        /// <summary>
        /// Company addresses and client-vendor addresses both resolve to the AddressResponse model,
        /// so their results cannot be told apart by type. Callers keep them apart only by which
        /// method they called.
        /// </summary>
        Task<RestResponse<List<AddressResponse>>> GetCompanyAddressesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<AddressResponse>>> GetClientVendorAddressesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ClientVendorResponse>>> GetClientVendorsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<DepartmentResponse>>> GetDepartmentsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<EmployeeDepartmentResponse>>> GetEmployeeDepartmentsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<EmployeeResponse>>> GetEmployeesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<CompanyResponse>>> GetCompaniesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<AreaResponse>>> GetAreasAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ClassificationResponse>>> GetClassificationsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<WorkStatusLookupResponse>>> GetServiceOrderWorkStatusesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<TechniqueResponse>>> GetTechniquesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<CertificationResponse>>> GetCertificationsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<CertificationCapabilityResponse>>> GetCertificationCapabilitiesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        /// <summary>
        /// Takes put-model Address items, a nullable lastSyncOnUtc and a DateTime sessionId, and
        /// returns the NewItem list directly, matching the Add methods of IAssetService.
        /// </summary>
        Task<List<NewItem>> AddAddressesAsync(List<Address> items, string token, string domain, System.DateTime? lastSyncOnUtc, System.DateTime sessionId, CancellationToken cancellationToken = default);
        /// <summary>
        /// Takes neither a body nor a date, only a token and a domain, and completes with no value.
        /// </summary>
        Task UpdateEmployeeAsync(string token, string domain, CancellationToken cancellationToken = default);
        /// <summary>
        /// Takes domain before token, the reverse of the other members. Both are strings, so
        /// arguments passed in swapped order still compile. It also accepts no cancellation token
        /// and returns the list without a RestResponse wrapper.
        /// </summary>
        Task<List<CompanyOrdersAndAssetsCountResponse>> GetCompanyOrdersAndAssetsCountAsync(string domain, string token);
        /// <summary>
        /// Has the same shape as the count query above: domain first, no cancellation token and a
        /// plain list result.
        /// </summary>
        Task<List<CompanyFirstAndLastOrderDateResponse>> GetCompanyFirstAndLastOrderDatesAsync(string domain, string token);
        Task<RestResponse<List<SettingResponse>>> GetSettingsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ClientClassResponse>>> GetClientClassAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ClientAreaResponse>>> GetClientAreaAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
    }
}
