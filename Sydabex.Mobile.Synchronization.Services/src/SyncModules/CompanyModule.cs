/*
 * Downloads seventeen kinds of company reference data in a fixed order, one step after another, by
 * passing each to the inherited ExecuteAsync. Each call gets the descriptor, a fetch delegate, two
 * SyncExtension results built from the endpoint path, an optional label and the cancellation
 * token. Each step first reports a progress message through onSyncing, then awaits its
 * ExecuteAsync call before the next one starts, so an exception in one step stops every later
 * step. All fetch delegates call _companyService except the category alias one, which calls
 * _commonService. The unit of work and queue manager given to the constructor are handed to the
 * base class.
 */
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using Sydabex.Mobile.Synchronization.Services.Extensions;
using Sydabex.Mobile.Synchronization.Services.Queuing;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.SyncModules.Base;
using Sydabex.Sync.Models.Responses.Clients;
using Sydabex.Sync.Models.Responses.Commons;
using Sydabex.Sync.Models.Responses.Companies;

using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.SyncModules
{
    /// <summary>
    /// Sync fulfils ISyncModule, while ExecuteAsync, which does the per-step work, is inherited
    /// from BaseSyncModule.
    /// </summary>
    internal sealed class CompanyModule : BaseSyncModule, ISyncModule
    {
        /// <summary>
        /// Used by every fetch delegate below except the CategoryAlias step.
        /// </summary>
        private readonly ICompanyService _companyService;
        /// <summary>
        /// Used only by the CategoryAlias step.
        /// </summary>
        private readonly ICommonService _commonService;

        /// <summary>
        /// The unit of work and queue manager are passed to the base constructor only; this class
        /// keeps just the two data services.
        /// </summary>
        public CompanyModule(ICompanyService companyService,
            ICommonService commonService,
            ISyncUnitOfWork uow, ISynchronizationQueueManager syncService) : base(uow, syncService)
        {
            _companyService = companyService;
            _commonService = commonService;
        }

        /// <summary>
        /// The steps run in the order written, and each is awaited, so at most one step is in
        /// progress at a time. onSyncing is called without a null check, so a null callback throws
        /// before any download starts. cancellationToken goes to every ExecuteAsync call, but each
        /// fetch lambda uses the token that ExecuteAsync passes to it, not the captured one.
        /// </summary>
        public async Task Sync(SyncModuleDescriptor descriptor, Action<string> onSyncing, CancellationToken cancellationToken = default)
        {
            onSyncing("Downloading Company Addresses...");
            
            // The type arguments pair the stored model with its response type. The lambda takes
            // the request and token that ExecuteAsync supplies and adds descriptor.Token and
            // descriptor.Domain before calling the service. The same path string goes to both
            // SyncExtension calls, so changing an endpoint means editing both. Only this step and
            // the ClientVendor address step pass a non-null label, and they are also the only two
            // that share the Address/AddressResponse pair.
            await ExecuteAsync<Address, AddressResponse>(
                descriptor, 
                async (request, token) => await _companyService.GetCompanyAddressesAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/CompanyAddresses"),
                SyncExtension.ParticipateInInternalSync("api/sync/CompanyAddresses"),
                "CompanyAddress",
                cancellationToken: cancellationToken);

            onSyncing("Downloading Companies...");

            // The null label here matches every step other than the two address steps.
            await ExecuteAsync<Company, CompanyResponse>(
                descriptor,
                async (request, token) => await _companyService.GetCompaniesAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/companies"),
                SyncExtension.ParticipateInInternalSync("api/sync/companies"),
                null,
                cancellationToken: cancellationToken);

            onSyncing("Downloading CategoryAliases...");

            // This is the only step routed through _commonService, although it passes the same
            // descriptor values as the others.
            await ExecuteAsync<CategoryAlias, CategoryAliasResponse>(
                descriptor,
                async (request, token) => await _commonService.GetCategoryAliasesAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/CategoryAliases"),
                SyncExtension.ParticipateInInternalSync("api/sync/CategoryAliases"),
                null,
                cancellationToken: cancellationToken);

            onSyncing("Downloading Classifications...");

            await ExecuteAsync<Classification, ClassificationResponse>(
                descriptor,
                async (request, token) => await _companyService.GetClassificationsAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/Classifications"),
                SyncExtension.ParticipateInInternalSync("api/sync/Classifications"),
                null,
                cancellationToken: cancellationToken);

            onSyncing("Downloading Areas...");

            await ExecuteAsync<Area, AreaResponse>(
                descriptor,
                async (request, token) => await _companyService.GetAreasAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/Areas"),
                SyncExtension.ParticipateInInternalSync("api/sync/Areas"),
                null,
                cancellationToken: cancellationToken);

            onSyncing("Downloading Employees...");

            await ExecuteAsync<Employee, EmployeeResponse>(
                descriptor,
                async (request, token) => await _companyService.GetEmployeesAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/employees"),
                SyncExtension.ParticipateInInternalSync("api/sync/employees"),
                null,
                cancellationToken: cancellationToken);

            onSyncing("Downloading ClientVendor Addresses...");

            // This is the second step to use Address/AddressResponse. Within these calls, it
            // differs from the company address step only by its endpoint, its fetch method and the
            // "ClientVendorAddress" label.
            await ExecuteAsync<Address, AddressResponse>(
                descriptor,
                async (request, token) => await _companyService.GetClientVendorAddressesAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/ClientVendorAddresses"),
                SyncExtension.ParticipateInInternalSync("api/sync/ClientVendorAddresses"),
                "ClientVendorAddress",
                cancellationToken: cancellationToken);

            onSyncing("Downloading ClientVendors...");

            await ExecuteAsync<ClientVendor, ClientVendorResponse>(
                descriptor,
                async (request, token) => await _companyService.GetClientVendorsAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/ClientVendors"),
                SyncExtension.ParticipateInInternalSync("api/sync/ClientVendors"),
                null,
                cancellationToken: cancellationToken);

            onSyncing("Downloading ClientClasses...");

            await ExecuteAsync<ClientClass, ClientClassResponse>(
                descriptor,
                async (request, token) => await _companyService.GetClientClassAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/ClientClasses"),
                SyncExtension.ParticipateInInternalSync("api/sync/ClientClasses"),
                null,
                cancellationToken: cancellationToken);

            onSyncing("Downloading ClientAreas...");

            await ExecuteAsync<ClientArea, ClientAreaResponse>(
                descriptor,
                async (request, token) => await _companyService.GetClientAreaAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/ClientAreas"),
                SyncExtension.ParticipateInInternalSync("api/sync/ClientAreas"),
                null,
                cancellationToken: cancellationToken);

            onSyncing("Downloading Departments...");

            await ExecuteAsync<Department, DepartmentResponse>(
                descriptor,
                async (request, token) => await _companyService.GetDepartmentsAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/Departments"),
                SyncExtension.ParticipateInInternalSync("api/sync/Departments"),
                null,
                cancellationToken: cancellationToken);

            onSyncing("Downloading EmployeeDepartments...");

            await ExecuteAsync<EmployeeDepartment, EmployeeDepartmentResponse>(
                descriptor,
                async (request, token) => await _companyService.GetEmployeeDepartmentsAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/EmployeeDepartments"),
                SyncExtension.ParticipateInInternalSync("api/sync/EmployeeDepartments"),
                null,
                cancellationToken: cancellationToken);

            onSyncing("Downloading WorkStatuses...");

            // The model ServiceOrderWorkStatus is paired with WorkStatusLookupResponse, and the
            // endpoint path is "api/sync/WorkStatusLookup", so neither name matches the
            // "WorkStatuses" progress text.
            await ExecuteAsync<ServiceOrderWorkStatus, WorkStatusLookupResponse>(
                descriptor,
                async (request, token) => await _companyService.GetServiceOrderWorkStatusesAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/WorkStatusLookup"),
                SyncExtension.ParticipateInInternalSync("api/sync/WorkStatusLookup"),
                null,
                cancellationToken: cancellationToken);

            onSyncing("Downloading Certifications...");

            await ExecuteAsync<Certification, CertificationResponse>(
                descriptor,
                async (request, token) => await _companyService.GetCertificationsAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/Certifications"),
                SyncExtension.ParticipateInInternalSync("api/sync/Certifications"),
                null,
                cancellationToken: cancellationToken);

            onSyncing("Downloading Techniques...");

            await ExecuteAsync<Technique, TechniqueResponse>(
                descriptor,
                async (request, token) => await _companyService.GetTechniquesAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/Techniques"),
                SyncExtension.ParticipateInInternalSync("api/sync/Techniques"),
                null,
                cancellationToken: cancellationToken);

            onSyncing("Downloading CertificationCapabilities...");

            // This step runs only after both the Certifications and Techniques steps have
            // completed.
            await ExecuteAsync<CertificationCapability, CertificationCapabilityResponse>(
                descriptor,
                async (request, token) => await _companyService.GetCertificationCapabilitiesAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/CertificationCapabilities"),
                SyncExtension.ParticipateInInternalSync("api/sync/CertificationCapabilities"),
                null,
                cancellationToken: cancellationToken);

            onSyncing("Downloading Settings...");

            // Settings is the last step; once it completes, Sync returns with no further work and
            // no result.
            await ExecuteAsync<Setting, SettingResponse>(
                descriptor,
                async (request, token) => await _companyService.GetSettingsAsync(request, descriptor.Token, descriptor.Domain, token),
                SyncExtension.NeedRequestDataSeparately("api/sync/settings"),
                SyncExtension.ParticipateInInternalSync("api/sync/settings"),
                null,
                cancellationToken: cancellationToken);
        }
    }
}
