/*
 * Downloads six sets of reference data in a fixed order: countries, states, categories, tool
 * types, parameters and currencies. Each step reports a progress message, builds a local fetch
 * function over the common-data service, derives two flags from the step's endpoint path, and
 * hands all of these to the inherited ExecuteAsync. Each step is awaited before the next one
 * starts. Every fetch function reads the token and domain from the same descriptor.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;
using Sydabex.Mobile.Synchronization.Domain.Models.Price;
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using Sydabex.Mobile.Synchronization.Services.Extensions;
using Sydabex.Mobile.Synchronization.Services.Queuing;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Mobile.Synchronization.Services.SyncModules.Base;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Sync.Models.Responses.Commons;
using Sydabex.Sync.Models.Responses.Levels;
using Currency = Sydabex.Mobile.Synchronization.Domain.Models.Price.Currency;

namespace Sydabex.Mobile.Synchronization.Services.SyncModules
{
    /// <summary>
    /// Passes the unit of work and the queue manager to the base constructor and keeps only the
    /// service that performs the downloads.
    /// </summary>
    internal class CommonModule : BaseSyncModule, ISyncModule
    {
        /// <summary>
        /// Source of all six downloads; each local fetch function inside Sync calls exactly one of
        /// its methods.
        /// </summary>
        private readonly ICommonService _commonService;

        public CommonModule(ICommonService commonService, ISyncUnitOfWork uow, ISynchronizationQueueManager syncService)
            : base(uow, syncService)
        {
            _commonService = commonService;
        }

        /// <summary>
        /// An exception from any step ends the method and skips the later steps. A null onSyncing
        /// throws before the first download, because it is invoked without a null check.
        /// </summary>
        public async Task Sync(SyncModuleDescriptor descriptor, Action<string> onSyncing,
            CancellationToken cancellationToken = default)
        {
            onSyncing.Invoke("Downloading Countries...");

            // Adapts the service call to the delegate shape that ExecuteAsync takes. The request
            // and the token come from whoever invokes the delegate, while descriptor.Token and
            // descriptor.Domain are captured from the enclosing method.
            async Task<RestResponse<List<CountryResponse>>> getCountries(SyncRequest request, CancellationToken token)
            {
                return await _commonService.GetCountriesAsync(request, descriptor.Token, descriptor.Domain, token);
            }

            // The path string serves only as the key for both extension methods. Their results
            // decide how ExecuteAsync requests and queues this step's data.
            bool needRequestBundle = "api/sync/Countries".NeedRequestDataSeparately();
            bool partInInternalSync = "api/sync/Countries".ParticipateInInternalSync();
            await ExecuteAsync<Country, CountryResponse>(descriptor, getCountries, needRequestBundle, partInInternalSync,
                cancellationToken: cancellationToken);

            onSyncing.Invoke("Downloading States...");

            async Task<RestResponse<List<StateResponse>>> getStates(SyncRequest request, CancellationToken token)
            {
                return await _commonService.GetStatesAsync(request, descriptor.Token, descriptor.Domain, token);
            }

            // The same two variables are reused for every step. Each step overwrites both of them,
            // so neither flag carries over from the previous endpoint.
            needRequestBundle = "api/sync/States".NeedRequestDataSeparately();
            partInInternalSync = "api/sync/States".ParticipateInInternalSync();
            await ExecuteAsync<State, StateResponse>(descriptor, getStates, needRequestBundle, partInInternalSync,
                cancellationToken: cancellationToken);

            onSyncing.Invoke("Downloading Category...");

            async Task<RestResponse<List<CategoryResponse>>> getCategories(SyncRequest request, CancellationToken token)
            {
                return await _commonService.GetCategoriesAsync(request, descriptor.Token, descriptor.Domain, token);
            }

            // This step's key is the lowercase "categories", unlike the capitalised paths used by
            // the other steps.
            needRequestBundle = "api/sync/categories".NeedRequestDataSeparately();
            partInInternalSync = "api/sync/categories".ParticipateInInternalSync();
            await ExecuteAsync<Category, CategoryResponse>(descriptor, getCategories, needRequestBundle, partInInternalSync,
                cancellationToken: cancellationToken);

            onSyncing.Invoke("Downloading ToolType...");

            async Task<RestResponse<List<ToolTypeResponse>>> getToolTypes(SyncRequest request, CancellationToken token)
            {
                return await _commonService.GetToolTypesAsync(request, descriptor.Token, descriptor.Domain, token);
            }

            needRequestBundle = "api/sync/ToolTypes".NeedRequestDataSeparately();
            partInInternalSync = "api/sync/ToolTypes".ParticipateInInternalSync();
            await ExecuteAsync<ToolType, ToolTypeResponse>(descriptor, getToolTypes, needRequestBundle, partInInternalSync,
                cancellationToken: cancellationToken);

            onSyncing.Invoke("Downloading Parameters...");

            async Task<RestResponse<List<ParameterResponse>>> getParameters(SyncRequest request, CancellationToken token)
            {
                return await _commonService.GetParametersAsync(request, descriptor.Token, descriptor.Domain, token);
            }

            needRequestBundle = "api/sync/Parameters".NeedRequestDataSeparately();
            partInInternalSync = "api/sync/Parameters".ParticipateInInternalSync();
            await ExecuteAsync<Parameter, ParameterResponse>(descriptor, getParameters, needRequestBundle, partInInternalSync,
                cancellationToken: cancellationToken);

            onSyncing.Invoke("Downloading Currencies...");

            async Task<RestResponse<List<CurrencyResponse>>> getCurrencies(SyncRequest request, CancellationToken token)
            {
                return await _commonService.GetCurrenciesAsync(request, descriptor.Token, descriptor.Domain, token);
            }

            needRequestBundle = "api/sync/Currencies".NeedRequestDataSeparately();
            partInInternalSync = "api/sync/Currencies".ParticipateInInternalSync();
            // Because of the using alias at the top, Currency here means the Price model rather
            // than any other type named Currency. As in the other steps, the first type argument
            // is the domain model and the second is the server response type.
            await ExecuteAsync<Currency, CurrencyResponse>(descriptor, getCurrencies, needRequestBundle, partInInternalSync,
                cancellationToken: cancellationToken);
        }
    }
}
