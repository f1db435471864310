/*
 * A base for services that call the sync server. It holds the REST client that subclasses pass in
 * and offers a helper that PUTs a model and returns the server's list of new items.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Sync.Entities.Put.ServerOutput;
using Sydabex.Core.Utils;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Sync.Models.Put;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest;

public abstract class HttpBaseService
{
    protected readonly IRestService RestService;

    protected HttpBaseService(IRestService restService)
    {
        this.RestService = restService;
    }
    
    /// <summary>
    /// Sets the token, joins the composed base URL with path, PUTs model, checks the status, then
    /// returns response.Data. T must derive from PutBase.
    /// </summary>
    protected async Task<List<NewItem>> AddItemsAsync<T>(PutModel<T> model, string token, string domain, string path, CancellationToken cancellationToken = default) where T : PutBase
    {
        RestService.AddToken(token);
        var requestUrl =
            $"{UrlUtils.ComposeBaseUrl(domain)}/{path}";
        var response = await RestService.PutAsync<List<NewItem>>(requestUrl, model, cancellationToken: cancellationToken);
        response.CheckIsSuccessStatusCode();
        return response.Data;
    }
}
