/*
 * Declares shared lookup and deletion calls. Most members take a SyncRequest body, a token and a
 * domain, and resolve to a RestResponse of a response list. DeleteAsync instead takes a
 * DeleteRequest plus a path and resolves to a RestResponse of string. GetDeletedItemsAsync takes
 * its sync markers as separate arguments and resolves to a plain list.
 */
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Sync.Models.Responses.Commons;
using Sydabex.Sync.Models.Responses.Levels;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces
{
    public interface ICommonService
    {
        /// <summary>
        /// The path string is passed separately from the DeleteRequest body, so one signature
        /// serves deletes aimed at different paths.
        /// </summary>
        Task<RestResponse<string>> DeleteAsync(DeleteRequest body, string token, string domain, string path, CancellationToken cancellationToken = default);
        /// <summary>
        /// Takes a non-nullable lastSyncOnUtc, unlike the nullable one on the Add methods, together
        /// with lastDeletedItemId and an array of clientCompanyIds. It resolves to the list itself,
        /// with no RestResponse wrapper.
        /// </summary>
        Task<List<DeletedItemResponse>> GetDeletedItemsAsync(DateTime lastSyncOnUtc, string token, string domain, int lastDeletedItemId, int[] clientCompanyIds, CancellationToken cancellationToken = default);
        Task<RestResponse<List<CountryResponse>>> GetCountriesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<StateResponse>>> GetStatesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ToolTypeResponse>>> GetToolTypesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<ParameterResponse>>> GetParametersAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<CategoryResponse>>> GetCategoriesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<CurrencyResponse>>> GetCurrenciesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
        Task<RestResponse<List<CategoryAliasResponse>>> GetCategoryAliasesAsync(SyncRequest body, string token, string domain, CancellationToken cancellationToken = default);
    }
}
