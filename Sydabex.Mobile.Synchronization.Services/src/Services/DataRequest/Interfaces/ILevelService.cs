/*
 * Declares read methods for service, pricing, report, parameter, tagged-asset and service-group
 * data. Nearly every method takes the same three values: a SyncRequest body, a token string and a
 * domain string. Each also takes an optional cancellation token and yields a RestResponse wrapping
 * a list of one response type, so an implementation or a mock can follow one pattern across all
 * members. The interface has no fields and sets no order between the calls; callers choose the
 * member by the list type they need.
 */
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Sync.Models.Responses.Levels;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces
{
    /// <summary>
    /// Every member returns a Task, so the caller must await it before reading the list inside the
    /// RestResponse. SyncRequest is the only request body type used here, so one body type serves
    /// every read.
    /// </summary>
    public interface ILevelService
    {
        /// <summary>
        /// The token and domain travel as separate string arguments rather than inside the body,
        /// and the same body, token and domain shape repeats in every member below.
        /// </summary>
        Task<RestResponse<List<ServiceTypeResponse>>> GetServiceTypesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns ClientServicePricingResponse items. This type is separate from the
        /// ServicePricingResponse list of GetServicePricingsAsync, so both calls are needed to get
        /// both lists.
        /// </summary>
        Task<RestResponse<List<ClientServicePricingResponse>>> GetClientServicePricingsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ServicePricingResponse>>> GetServicePricingsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ServiceTaskPriceResponse>>> GetServiceTaskPricesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ReportDefinitionResponse>>> GetReportDefinitionsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ReportVariantResponse>>> GetReportVariantsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ReportPreferenceResponse>>> GetReportPreferencesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ReportVariableValueResponse>>> GetReportVariableValuesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ReportVariableResponse>>> GetReportVariablesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ServiceMeasurementResponse>>> GetServiceMeasurementsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ServiceMeasurementFieldResponse>>> GetServiceMeasurementFieldsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ServiceParameterResponse>>> GetServiceParametersAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ServiceOptionParameterResponse>>> GetServiceOptionParametersAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ServiceLevelParameterResponse>>> GetServiceLevelParametersAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ClientServiceLevelParameterResponse>>> GetClientServiceLevelParametersAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ServiceParameterOverrideResponse>>> GetServiceParameterOverridesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ServiceTaskPriceAttributeResponse>>> GetServiceTaskPriceAttributesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ServiceOptionPriceResponse>>> GetServiceOptionPricesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        /// <summary>
        /// Tagged assets and TaggedAssetServiceTypeResponse items come from two separate calls,
        /// each returning its own list type.
        /// </summary>
        Task<RestResponse<List<TaggedAssetResponse>>> GetTaggedAssetsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<TaggedAssetServiceTypeResponse>>> GetTaggedAssetServiceTypesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ServiceCategoryResponse>>> GetServiceCategoriesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ServiceGroupResponse>>> GetServiceGroupsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ServiceLevelResponse>>> GetServiceLevelsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ConversionRuleResponse>>> GetConversionRulesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ServiceOptionResponse>>> GetServiceOptionsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ServiceTaskResponse>>> GetServiceTasksAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ServiceOptionFieldResponse>>> GetServiceOptionFieldsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        /// <summary>
        /// Here the cancellation parameter is named token and has no default, so callers must
        /// always pass a CancellationToken explicitly. The strings are named descriptorToken and
        /// descriptorDomain, so a call that uses named arguments written for the other members will
        /// not compile against this one.
        /// </summary>
        Task<RestResponse<List<ServiceGroupChargeResponse>>> GetServiceGroupChargesAsync(SyncRequest request, string descriptorToken, string descriptorDomain, CancellationToken token);

        Task<RestResponse<List<ServiceGroupPartResponse>>> GetServiceGroupPartsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ServiceGroupReportResponse>>> GetServiceGroupReportsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ServiceGroupRequestResponse>>> GetServiceGroupRequestsAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        /// <summary>
        /// The element type is fully qualified from the Orders response namespace, not the imported
        /// Levels namespace. ServiceChargeResponse here therefore means the Orders type.
        /// </summary>
        Task<RestResponse<List<Sydabex.Sync.Models.Responses.Orders.ServiceChargeResponse>>> GetServiceChargesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        Task<RestResponse<List<ServiceTemplateSiteResponse>>> GetServiceTemplateSitesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

        /// <summary>
        /// ServicePricingSiteResponse and ServiceTemplateSiteResponse are distinct list types
        /// fetched by separate calls, although the arguments are the same.
        /// </summary>
        Task<RestResponse<List<ServicePricingSiteResponse>>> GetServicePricingSitesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);

    }
}
