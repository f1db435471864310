/*
 * Fetches sync reference data from a server by posting a sync request to one endpoint per entity
 * type. The entity types include service types, pricing, tagged assets, report data, service
 * groups, parameters, levels and tasks. Every method runs the same three steps: it sets the
 * caller's token on the injected rest client, builds the URL from the domain's base address plus
 * "/api/sync/" and an entity segment, and posts the request body, reading the reply as a list of
 * that entity's response type. The injected client is the only state, shared by every method, and
 * each method writes its token to it before posting. No reply is transformed here; the rest
 * client's response wrapper is handed back as is.
 */
#nullable enable

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Core.Utils;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Sync.Models.Responses.Levels;
using Sydabex.Sync.Models.Responses.Orders;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest
{
    /// <summary>
    /// Internal and sealed, so code outside the assembly reaches it only through ILevelService; it
    /// keeps no results between calls, only the injected client.
    /// </summary>
    internal sealed class LevelService : ILevelService
    {
        /// <summary>
        /// Every method uses this one client. The token goes onto it by a separate call rather than
        /// as a post argument, so in each method the AddToken call must stay before the PostAsync
        /// call.
        /// </summary>
        private readonly IRestService _restService;

        /// <summary>
        /// The client is stored without a runtime check. Nullable annotations only warn callers who
        /// pass null, so a null client would surface as a NullReferenceException at the first
        /// AddToken call.
        /// </summary>
        public LevelService(IRestService restService)
        {
            _restService = restService;
        }

        /// <summary>
        /// Template for every method below. The SyncRequest body is forwarded unchanged, and token
        /// and domain are consumed per call. The cancellation token defaults to
        /// CancellationToken.None, so callers who omit it get a request that this parameter cannot
        /// cancel.
        /// </summary>
        public async Task<RestResponse<List<ServiceTypeResponse>>> GetServiceTypesAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            // Runs before the URL is built and the post starts; moving it after PostAsync would
            // send this request before this caller's token had been set on the client.
            _restService.AddToken(token);
            // The path is appended to whatever ComposeBaseUrl returns for the domain, so with a
            // base of B the request goes to B/api/sync/ServiceTypes. Nothing here normalizes the
            // segment, so it is sent exactly as written.
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServiceTypes";
            // The generic argument tells PostAsync what to read the reply as. The awaited
            // RestResponse is returned untouched, so any checking of it is left to the caller.
            return await _restService.PostAsync<List<ServiceTypeResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Same sequence as GetServiceTypesAsync; only the segment and the element type differ
        /// between these methods, so adding an entity means changing both together.
        /// </summary>
        public async Task<RestResponse<List<ClientServicePricingResponse>>> GetClientServicePricingsAsync(
            SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ClientServicePricings";
            return await _restService.PostAsync<List<ClientServicePricingResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// ServicePricings, ClientServicePricings above and ServicePricingSites at the end of the
        /// class are separate segments, each paired with its own response type. The compiler cannot
        /// check that pairing, so a wrong pair still compiles.
        /// </summary>
        public async Task<RestResponse<List<ServicePricingResponse>>> GetServicePricingsAsync(SyncRequest body,
            string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServicePricings";
            return await _restService.PostAsync<List<ServicePricingResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// ServiceTaskPrices and ServiceTaskPriceAttributes, the next method, come from separate
        /// requests and nothing here links the two lists; a caller that needs both issues both
        /// calls.
        /// </summary>
        public async Task<RestResponse<List<ServiceTaskPriceResponse>>> GetServiceTaskPricesAsync(SyncRequest body,
            string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServiceTaskPrices";
            return await _restService.PostAsync<List<ServiceTaskPriceResponse>>(url, body, cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ServiceTaskPriceAttributeResponse>>> GetServiceTaskPriceAttributesAsync(
            SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServiceTaskPriceAttributes";
            return await _restService.PostAsync<List<ServiceTaskPriceAttributeResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Nothing in this method depends on the results of the other methods; the only thing they
        /// share is the client whose token each call sets.
        /// </summary>
        public async Task<RestResponse<List<ServiceOptionPriceResponse>>> GetServiceOptionPricesAsync(SyncRequest body,
            string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServiceOptionPrices";
            return await _restService.PostAsync<List<ServiceOptionPriceResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Whatever the SyncRequest body carries is set by the caller; this method adds only the
        /// token and the endpoint, the same as for every other entity.
        /// </summary>
        public async Task<RestResponse<List<TaggedAssetResponse>>> GetTaggedAssetsAsync(SyncRequest body,
            string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/TaggedAssets";
            return await _restService.PostAsync<List<TaggedAssetResponse>>(url, body, cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<TaggedAssetServiceTypeResponse>>> GetTaggedAssetServiceTypesAsync(SyncRequest body,
            string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/TaggedAssetServiceTypes";
            return await _restService.PostAsync<List<TaggedAssetServiceTypeResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// This and the next four methods fetch report data from five separate segments, and each
        /// returns its own RestResponse, so the caller combines the lists itself.
        /// </summary>
        public async Task<RestResponse<List<ReportDefinitionResponse>>> GetReportDefinitionsAsync(SyncRequest body,
            string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ReportDefinitions";
            return await _restService.PostAsync<List<ReportDefinitionResponse>>(url, body, cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ReportVariantResponse>>> GetReportVariantsAsync(SyncRequest body,
            string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ReportVariants";
            return await _restService.PostAsync<List<ReportVariantResponse>>(url, body, cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ReportPreferenceResponse>>> GetReportPreferencesAsync(SyncRequest body,
            string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ReportPreferences";
            return await _restService.PostAsync<List<ReportPreferenceResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Declaration order has no effect on request order: ReportVariableValues and
        /// ReportVariables are fetched in whatever order the caller awaits them.
        /// </summary>
        public async Task<RestResponse<List<ReportVariableValueResponse>>> GetReportVariableValuesAsync(
            SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ReportVariableValues";
            return await _restService.PostAsync<List<ReportVariableValueResponse>>(url, body, cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ReportVariableResponse>>> GetReportVariablesAsync(SyncRequest body,
            string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ReportVariables";
            return await _restService.PostAsync<List<ReportVariableResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// ServiceMeasurementFields is fetched by a separate method further down. Each method
        /// resolves the base URL again through ComposeBaseUrl rather than caching it, so a
        /// different domain can be passed on each call.
        /// </summary>
        public async Task<RestResponse<List<ServiceMeasurementResponse>>> GetServiceMeasurementsAsync(
            SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServiceMeasurements";
            return await _restService.PostAsync<List<ServiceMeasurementResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Cancellation reaches PostAsync through the named cancellationToken argument; any other
        /// optional parameters of PostAsync keep their defaults in every method here.
        /// </summary>
        public async Task<RestResponse<List<ServiceOptionFieldResponse>>> GetServiceOptionFieldsAsync(
            SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServiceOptionFields";
            return await _restService.PostAsync<List<ServiceOptionFieldResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// The four ServiceGroup* methods starting here each return their own list; the groups
        /// themselves come from GetServiceGroupsAsync near the end of the class, through a
        /// lowercase segment.
        /// </summary>
        public async Task<RestResponse<List<ServiceGroupChargeResponse>>> GetServiceGroupChargesAsync(
            SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServiceGroupCharges";
            return await _restService.PostAsync<List<ServiceGroupChargeResponse>>(url, body, cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ServiceGroupPartResponse>>> GetServiceGroupPartsAsync(SyncRequest body,
            string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServiceGroupParts";
            return await _restService.PostAsync<List<ServiceGroupPartResponse>>(url, body, cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ServiceGroupReportResponse>>> GetServiceGroupReportsAsync(
            SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServiceGroupReports";
            return await _restService.PostAsync<List<ServiceGroupReportResponse>>(url, body, cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ServiceGroupRequestResponse>>> GetServiceGroupRequestsAsync(
            SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServiceGroupRequests";
            return await _restService.PostAsync<List<ServiceGroupRequestResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// ServiceCharges is a different segment from ServiceGroupCharges above, with its own
        /// response type, so the two arrive in separate replies.
        /// </summary>
        public async Task<RestResponse<List<ServiceChargeResponse>>> GetServiceChargesAsync(SyncRequest body,
            string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServiceCharges";
            return await _restService.PostAsync<List<ServiceChargeResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// There is no try/catch, so any exception from AddToken or PostAsync, including
        /// cancellation, reaches the caller through this method's task.
        /// </summary>
        public async Task<RestResponse<List<ServiceTemplateSiteResponse>>> GetServiceTemplateSitesAsync(SyncRequest body,
            string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServiceTemplateSites";
            return await _restService.PostAsync<List<ServiceTemplateSiteResponse>>(url, body, cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ServiceMeasurementFieldResponse>>> GetServiceMeasurementFieldsAsync(
            SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServiceMeasurementFields";
            return await _restService.PostAsync<List<ServiceMeasurementFieldResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// ServiceParameters begins a run of five parameter endpoints ending with
        /// ServiceParameterOverrides. Each is requested separately, so combining parameters with
        /// overrides is up to the caller.
        /// </summary>
        public async Task<RestResponse<List<ServiceParameterResponse>>> GetServiceParametersAsync(SyncRequest body,
            string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServiceParameters";
            return await _restService.PostAsync<List<ServiceParameterResponse>>(url, body, cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ServiceOptionParameterResponse>>> GetServiceOptionParametersAsync(
            SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServiceOptionParameters";
            return await _restService.PostAsync<List<ServiceOptionParameterResponse>>(url, body, cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ServiceLevelParameterResponse>>> GetServiceLevelParametersAsync(
            SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServiceLevelParameters";
            return await _restService.PostAsync<List<ServiceLevelParameterResponse>>(url, body, cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ClientServiceLevelParameterResponse>>> GetClientServiceLevelParametersAsync(
            SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ClientServiceLevelParameters";
            return await _restService.PostAsync<List<ClientServiceLevelParameterResponse>>(url, body, cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ServiceParameterOverrideResponse>>> GetServiceParameterOverridesAsync(
            SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServiceParameterOverrides";
            return await _restService.PostAsync<List<ServiceParameterOverrideResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// From here through GetServiceTasksAsync the segments are written in lowercase, unlike the
        /// PascalCase ones above; keep each string as written when editing, since the path is sent
        /// exactly as composed.
        /// </summary>
        public async Task<RestResponse<List<ServiceCategoryResponse>>> GetServiceCategoriesAsync(SyncRequest body,
            string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/servicecategories";
            return await _restService.PostAsync<List<ServiceCategoryResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Same three steps as the rest; with a base of B this posts to B/api/sync/servicegroups.
        /// </summary>
        public async Task<RestResponse<List<ServiceGroupResponse>>> GetServiceGroupsAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/servicegroups";
            return await _restService.PostAsync<List<ServiceGroupResponse>>(url, body, cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ServiceLevelResponse>>> GetServiceLevelsAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/servicelevels";
            return await _restService.PostAsync<List<ServiceLevelResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// The body type is the same SyncRequest here as for the pricing and report endpoints, so
        /// one request object built by the caller can be passed to any of these methods.
        /// </summary>
        public async Task<RestResponse<List<ConversionRuleResponse>>> GetConversionRulesAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/conversionrules";
            return await _restService.PostAsync<List<ConversionRuleResponse>>(url, body, cancellationToken: cancellationToken);
        }

        public async Task<RestResponse<List<ServiceOptionResponse>>> GetServiceOptionsAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/serviceoptions";
            return await _restService.PostAsync<List<ServiceOptionResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// The last lowercase segment; the method after it returns to PascalCase.
        /// </summary>
        public async Task<RestResponse<List<ServiceTaskResponse>>> GetServiceTasksAsync(SyncRequest body, string token,
            string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/servicetasks";
            return await _restService.PostAsync<List<ServiceTaskResponse>>(url, body, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Like every method here, it awaits PostAsync and hands back its RestResponse wrapping a
        /// list of ServicePricingSiteResponse, with the token set on the shared client just before.
        /// </summary>
        public async Task<RestResponse<List<ServicePricingSiteResponse>>> GetServicePricingSitesAsync(
            SyncRequest body, string token, string domain, CancellationToken cancellationToken = default)
        {
            _restService.AddToken(token);
            var url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServicePricingSites";
            return await _restService.PostAsync<List<ServicePricingSiteResponse>>(url, body, cancellationToken: cancellationToken);
        }
    }
}
