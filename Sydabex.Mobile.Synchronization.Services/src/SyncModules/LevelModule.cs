/*
 * Pulls a long run of service, report, pricing and tagged-asset datasets from the server by making
 * one base-class ExecuteAsync call per dataset. Sync drives the whole flow. For each dataset it
 * sends a progress string, then passes ExecuteAsync the descriptor, a delegate that calls the
 * matching ILevelService method with the descriptor's Token and Domain, and two flags computed
 * from that dataset's endpoint path literal. The constructor hands the unit of work and queue
 * manager straight to the base class, and this class keeps only the level service. Each call is
 * awaited in turn, so no two datasets are ever fetched at the same time.
 */
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using Sydabex.Mobile.Synchronization.Services.Queuing;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Mobile.Synchronization.Services.Extensions;
using Sydabex.Mobile.Synchronization.Services.SyncModules.Base;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Sync.Models.Responses.Levels;
using System;
using System.Threading.Tasks;
using System.Threading;

namespace Sydabex.Mobile.Synchronization.Services.SyncModules
{
    /// <summary>
    /// Downloads the service-level catalogue one dataset at a time. Each step pairs a local domain
    /// model with a server response type and hands both, with a fetch delegate, to the base class
    /// ExecuteAsync.
    /// </summary>
    internal class LevelModule : BaseSyncModule, ISyncModule
    {
        /// <summary>
        /// This is the only data source used here. Each step calls a different Get...Async method
        /// on it, and each of those methods takes the request supplied by ExecuteAsync, the
        /// descriptor's Token and Domain, and a cancellation token.
        /// </summary>
        private readonly ILevelService _levelService;

        /// <summary>
        /// The dependencies are stored or forwarded exactly as given, with no null checks. A null
        /// level service would fail only when the first fetch delegate runs inside Sync, not when
        /// the module is constructed.
        /// </summary>
        public LevelModule(ILevelService levelService, ISyncUnitOfWork uow, ISynchronizationQueueManager synchronizationQueueManager)
            : base(uow, synchronizationQueueManager)
        {
            _levelService = levelService;
        }

        /// <summary>
        /// Every step is awaited before the next one starts, so the datasets are fetched strictly
        /// in the order written here and never in parallel. An exception from any step ends the
        /// method, and the datasets after it are not downloaded in that run. onSyncing is invoked
        /// without a null check, so callers must supply a delegate.
        /// </summary>
        public async Task Sync(SyncModuleDescriptor descriptor, Action<string> onSyncing, CancellationToken cancellationToken = default)
        {
            // The progress text is sent before the download begins, so the last message seen
            // before a failure names the step that failed.
            onSyncing("Downloading ServiceCategories...");
            // ExecuteAsync takes the domain model type first and the server response type second.
            // Pairing a response with the wrong model changes which types the base class works
            // with for this dataset. The delegate does not build its own request: it receives the
            // request and token from ExecuteAsync, so the base class decides what is asked for.
            await ExecuteAsync<ServiceCategory, ServiceCategoryResponse>(descriptor,
                async (request, token) =>
                {
                    // The token forwarded here is the one ExecuteAsync passes into the delegate,
                    // not the outer cancellationToken. The outer token reaches the service only
                    // through whatever ExecuteAsync does with it. The lambda captures descriptor
                    // itself, so Token and Domain are read each time the delegate is invoked.
                    return await _levelService.GetServiceCategoriesAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/servicecategories".NeedRequestDataSeparately(),
                    "api/sync/servicecategories".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            // Every step repeats the same three parts: the progress text, ExecuteAsync with a
            // model/response pair, and two flags built from one path literal. A new dataset needs
            // all three parts. It runs only after every step above it has finished.
            onSyncing("Downloading ServiceGroups...");
            await ExecuteAsync<ServiceGroup, ServiceGroupResponse>(descriptor,
                async (request, token) =>
                {
                    // NeedRequestDataSeparately and ParticipateInInternalSync are extension
                    // methods on string, so the path literal itself is what they work from. Both
                    // results are computed as the arguments are evaluated, which happens before
                    // ExecuteAsync starts.
                    return await _levelService.GetServiceGroupsAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/servicegroups".NeedRequestDataSeparately(),
                "api/sync/servicegroups".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            // Each path literal is written twice per step, once for each flag. If one copy is
            // edited and the other is not, the two flags for the same dataset would come from
            // different paths.
            onSyncing("Downloading ServiceOptions...");
            await ExecuteAsync<ServiceOption, ServiceOptionResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServiceOptionsAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/serviceoptions".NeedRequestDataSeparately(),
                "api/sync/serviceoptions".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            // Sync never checks cancellationToken itself; it only passes the token on to each
            // ExecuteAsync call. Whether a cancelled run stops early, or carries on sending
            // progress text for the remaining steps, is decided by ExecuteAsync.
            onSyncing("Downloading ServiceLevels...");
            await ExecuteAsync<ServiceLevel, ServiceLevelResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServiceLevelsAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/servicelevels".NeedRequestDataSeparately(),
                "api/sync/servicelevels".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading GetConversionRules...");
            // Moving a step changes which datasets have already gone through ExecuteAsync if a
            // later step throws. Every step above a failing one has completed, and every step
            // below it has not started.
            await ExecuteAsync<ConversionRule, ConversionRuleResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetConversionRulesAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/conversionrules".NeedRequestDataSeparately(),
                "api/sync/conversionrules".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading ServiceTasks...");
            await ExecuteAsync<ServiceTask, ServiceTaskResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServiceTasksAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/servicetasks".NeedRequestDataSeparately(), "api/sync/servicetasks".ParticipateInInternalSync(),
                    cancellationToken: cancellationToken);

            onSyncing("Downloading ServiceMeasurements...");
            // From this step onward the path literals keep the capital letters of the dataset
            // name, while the five earlier ones are all lowercase. Both extensions receive the
            // literal exactly as written.
            await ExecuteAsync<ServiceMeasurement, ServiceMeasurementResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServiceMeasurementsAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ServiceMeasurements".NeedRequestDataSeparately(),
                "api/sync/ServiceMeasurements".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading ServiceMeasurementFields...");
            // Field datasets such as this one and ServiceOptionFields are requested in their own
            // steps, after their parent datasets earlier in the sequence have already been
            // processed.
            await ExecuteAsync<ServiceMeasurementField, ServiceMeasurementFieldResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServiceMeasurementFieldsAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ServiceMeasurementFields".NeedRequestDataSeparately(),
                "api/sync/ServiceMeasurementFields".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading ServiceOptionFields...");
            await ExecuteAsync<ServiceOptionField, ServiceOptionFieldResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServiceOptionFieldsAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ServiceOptionFields".NeedRequestDataSeparately(),
                "api/sync/ServiceOptionFields".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading ServiceParameters...");
            // The three parameter datasets that follow use the same generic pattern. Only the type
            // pair, the service method and the path change from step to step.
            await ExecuteAsync<ServiceParameter, ServiceParameterResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServiceParametersAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ServiceParameters".NeedRequestDataSeparately(),
                "api/sync/ServiceParameters".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading ServiceLevelParameters...");
            await ExecuteAsync<ServiceLevelParameter, ServiceLevelParameterResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServiceLevelParametersAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ServiceLevelParameters".NeedRequestDataSeparately(),
                "api/sync/ServiceLevelParameters".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading ServiceOptionParameters...");
            await ExecuteAsync<ServiceOptionParameter, ServiceOptionParameterResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServiceOptionParametersAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ServiceOptionParameters".NeedRequestDataSeparately(),
                "api/sync/ServiceOptionParameters".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading ClientServiceLevelParameters...");
            // This step uses its own model and response pair. It is not merged with the
            // ServiceLevelParameters step above it, even though the names are close.
            await ExecuteAsync<ClientServiceLevelParameter, ClientServiceLevelParameterResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetClientServiceLevelParametersAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ClientServiceLevelParameters".NeedRequestDataSeparately(),
                "api/sync/ClientServiceLevelParameters".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading ServiceParameterOverrides...");
            await ExecuteAsync<ServiceParameterOverride, ServiceParameterOverrideResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServiceParameterOverridesAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ServiceParameterOverrides".NeedRequestDataSeparately(),
                "api/sync/ServiceParameterOverrides".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading ReportVariables...");
            // The report datasets run as one block in this order: variables, definitions,
            // variants, preferences, then variable values. Values are therefore requested last,
            // after the variables they are named after.
            await ExecuteAsync<ReportVariable, ReportVariableResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetReportVariablesAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ReportVariables".NeedRequestDataSeparately(), "api/sync/ReportVariables".ParticipateInInternalSync(),
                    cancellationToken: cancellationToken);

            onSyncing("Downloading ReportDefinitions...");
            await ExecuteAsync<ReportDefinition, ReportDefinitionResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetReportDefinitionsAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ReportDefinitions".NeedRequestDataSeparately(),
                    "api/sync/ReportDefinitions".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading ReportVariants...");
            await ExecuteAsync<ReportVariant, ReportVariantResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetReportVariantsAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ReportVariants".NeedRequestDataSeparately(), "api/sync/ReportVariants".ParticipateInInternalSync(),
                    cancellationToken: cancellationToken);

            onSyncing("Downloading ReportPreferences...");
            await ExecuteAsync<ReportPreference, ReportPreferenceResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetReportPreferencesAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ReportPreferences".NeedRequestDataSeparately(),
                    "api/sync/ReportPreferences".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading ReportVariableValues...");
            await ExecuteAsync<ReportVariableValue, ReportVariableValueResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetReportVariableValuesAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ReportVariableValues".NeedRequestDataSeparately(),
                    "api/sync/ReportVariableValues".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading ServiceCharges...");
            // Fully qualified types are used because ServiceCharge and its response come from the
            // Orders namespaces, not the Levels ones imported at the top.
            await ExecuteAsync<Domain.Models.Orders.ServiceCharge, Sync.Models.Responses.Orders.ServiceChargeResponse>(descriptor,
                async (request, token) =>
                {
                    // Apart from the fully qualified type arguments, the call has the same shape
                    // as the others. The level service still supplies the data, and the flags
                    // still come from this step's own path.
                    return await _levelService.GetServiceChargesAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ServiceCharges".NeedRequestDataSeparately(),
                "api/sync/ServiceCharges".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading ServiceGroupCharges...");
            // The four ServiceGroup datasets that follow (charges, parts, reports, requests) each
            // run after ServiceGroups itself, which was fetched near the start of the sequence.
            await ExecuteAsync<ServiceGroupCharge, ServiceGroupChargeResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServiceGroupChargesAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ServiceGroupCharges".NeedRequestDataSeparately(),
                "api/sync/ServiceGroupCharges".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading ServiceGroupParts...");
            await ExecuteAsync<ServiceGroupPart, ServiceGroupPartResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServiceGroupPartsAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ServiceGroupParts".NeedRequestDataSeparately(),
                "api/sync/ServiceGroupParts".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading ServiceGroupReports...");
            await ExecuteAsync<ServiceGroupReport, ServiceGroupReportResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServiceGroupReportsAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ServiceGroupReports".NeedRequestDataSeparately(),
                "api/sync/ServiceGroupReports".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading ServiceGroupRequests...");
            await ExecuteAsync<ServiceGroupRequest, ServiceGroupRequestResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServiceGroupRequestsAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ServiceGroupRequests".NeedRequestDataSeparately(),
                "api/sync/ServiceGroupRequests".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading ServiceTemplateSites...");
            // The cancellationToken is passed by name in every step rather than by position. Extra
            // arguments added before it in a new step therefore cannot shift it into the wrong
            // parameter.
            await ExecuteAsync<ServiceTemplateSite, ServiceTemplateSiteResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServiceTemplateSitesAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ServiceTemplateSites".NeedRequestDataSeparately(),
                "api/sync/ServiceTemplateSites".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading ServiceTypes...");
            await ExecuteAsync<ServiceType, ServiceTypeResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServiceTypesAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ServiceTypes".NeedRequestDataSeparately(), "api/sync/ServiceTypes".ParticipateInInternalSync(),
                    cancellationToken: cancellationToken);

            // This step's second flag is an OR. ServicePricings participates if either its own
            // path or the CompanyServicePricings path reports true. For example, own path false
            // and CompanyServicePricings true gives true, while both false gives false. Because ||
            // short-circuits, the CompanyServicePricings lookup runs only when the first lookup
            // returns false. The first flag still uses only the step's own path.
            onSyncing("Downloading ServicePricings...");
            await ExecuteAsync<ServicePricing, ServicePricingResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServicePricingsAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ServicePricings".NeedRequestDataSeparately(),
                "api/sync/ServicePricings".ParticipateInInternalSync() || "api/sync/CompanyServicePricings".ParticipateInInternalSync(),
                cancellationToken: cancellationToken);

            // ClientServicePricings uses only its own path for both flags, so
            // CompanyServicePricings has no effect on it. The same holds for ServicePricingSites
            // in the next step.
            onSyncing("Downloading ClientServicePricings...");
            await ExecuteAsync<ClientServicePricing, ClientServicePricingResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetClientServicePricingsAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ClientServicePricings".NeedRequestDataSeparately(),
                "api/sync/ClientServicePricings".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            onSyncing("Downloading ServicePricingSites...");
            await ExecuteAsync<ServicePricingSite, ServicePricingSiteResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServicePricingSitesAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ServicePricingSites".NeedRequestDataSeparately(), "api/sync/ServicePricingSites".ParticipateInInternalSync(),
                    cancellationToken: cancellationToken);

            // ServiceTaskPrices goes back to the OR with CompanyServicePricings for its second
            // flag. All four steps after it do the same.
            onSyncing("Downloading ServiceTaskPrices...");
            await ExecuteAsync<ServiceTaskPrice, ServiceTaskPriceResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServiceTaskPricesAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ServiceTaskPrices".NeedRequestDataSeparately(),
                "api/sync/ServiceTaskPrices".ParticipateInInternalSync() || "api/sync/CompanyServicePricings".ParticipateInInternalSync(),
                cancellationToken: cancellationToken);

            onSyncing("Downloading ServiceTaskPriceAttributes...");
            await ExecuteAsync<ServiceTaskPriceAttribute, ServiceTaskPriceAttributeResponse>(descriptor,
                async (request, token) =>
                {
                    // Here too, only the second flag takes the CompanyServicePricings fallback.
                    // Whether the request data is needed separately is still decided from this
                    // dataset's own path alone.
                    return await _levelService.GetServiceTaskPriceAttributesAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ServiceTaskPriceAttributes".NeedRequestDataSeparately(),
                "api/sync/ServiceTaskPriceAttributes".ParticipateInInternalSync() || "api/sync/CompanyServicePricings".ParticipateInInternalSync(),
                cancellationToken: cancellationToken);

            onSyncing("Downloading ServiceOptionPrices...");
            await ExecuteAsync<ServiceOptionPrice, ServiceOptionPriceResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetServiceOptionPricesAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/ServiceOptionPrices".NeedRequestDataSeparately(),
                "api/sync/ServiceOptionPrices".ParticipateInInternalSync() || "api/sync/CompanyServicePricings".ParticipateInInternalSync(),
                cancellationToken: cancellationToken);

            // TaggedAssets and TaggedAssetServiceTypes also fall back to CompanyServicePricings. A
            // true result for that path makes all six steps that use it participate together,
            // whatever their own paths report.
            onSyncing("Downloading TaggedAssets...");
            await ExecuteAsync<TaggedAsset, TaggedAssetResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetTaggedAssetsAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/TaggedAssets".NeedRequestDataSeparately(),
                "api/sync/TaggedAssets".ParticipateInInternalSync() || "api/sync/CompanyServicePricings".ParticipateInInternalSync(),
                cancellationToken: cancellationToken);

            // This is the final step. When it completes, Sync's task completes with no closing
            // progress message, so the last text a caller received is this step's.
            onSyncing("Downloading TaggedAssetServiceTypes...");
            await ExecuteAsync<TaggedAssetServiceType, TaggedAssetServiceTypeResponse>(descriptor,
                async (request, token) =>
                {
                    return await _levelService.GetTaggedAssetServiceTypesAsync(request, descriptor.Token,
                        descriptor.Domain, token);
                }, "api/sync/TaggedAssetServiceTypes".NeedRequestDataSeparately(),
                "api/sync/TaggedAssetServiceTypes".ParticipateInInternalSync() || "api/sync/CompanyServicePricings".ParticipateInInternalSync(),
                cancellationToken: cancellationToken);
        }
    }
}
