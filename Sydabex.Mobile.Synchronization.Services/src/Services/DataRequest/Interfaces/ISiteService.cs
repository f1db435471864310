/*
 * Declares nine site-related Get calls. Each takes a SyncRequest body, token, domain and an
 * optional CancellationToken, and returns a RestResponse wrapping a list. Every call has its own
 * response type except addresses, which share a type with IOrderService.
 */
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Sync.Models.Responses.Commons;
using Sydabex.Sync.Models.Responses.Companies;
using Sydabex.Sync.Models.Responses.Sites;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces
{
    public interface ISiteService
    {
        /// <summary>
        /// Environments and their factors come from two separate calls with distinct types. To have
        /// both, a caller issues both calls.
        /// </summary>
        Task<RestResponse<List<EnvironmentResponse>>> GetEnvironmentsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<EnvironmentFactorResponse>>> GetEnvironmentFactorsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<StationResponse>>> GetStationsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        /// <summary>
        /// Uncertainty budgets, components and values are three calls with three response types.
        /// Code that needs all of them must make all three requests and combine the results itself.
        /// </summary>
        Task<RestResponse<List<UncertaintyBudgetResponse>>> GetUncertaintyBudgetsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<UncertaintyComponentResponse>>> GetUncertaintyComponentsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<UncertaintyValueResponse>>> GetUncertaintyValuesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        /// <summary>
        /// GetSiteAddressesAsync returns the same AddressResponse type as
        /// IOrderService.GetOrderAddressesAsync.
        /// </summary>
        Task<RestResponse<List<AddressResponse>>> GetSiteAddressesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<SiteResponse>>> GetSitesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<SiteCertificationResponse>>> GetSiteCertificationsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
    }
}
