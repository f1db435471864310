/*
 * Asks the server for the data collisions of one employee since a sync start date.
 * GetDataCollisionsAsync builds the URL from the domain and sets the token on the injected REST
 * service. It then posts the date and employee id as a JSON body, runs the response's success
 * check and returns its Data list.
 */
using Sydabex.Core.Utils;
using Sydabex.Sync.Models.Responses.Commons;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Http.Rest;

namespace Sydabex.Mobile.Synchronization.Services.Services
{
  internal sealed class DataCollisionService : IDataCollisionService
  {
    private readonly IRestService _restService;

    /// <summary>
    /// Initializes a new instance of the <see cref="DataCollisionService"/> class.
    /// </summary>
    /// <param name="restService">Rest service.</param>
    public DataCollisionService(IRestService restService)
    {
      _restService = restService;
    }

    public async Task<List<DataCollisionResponse>> GetDataCollisionsAsync(string token, string domain, DateTime startSyncDate, int employeeId, CancellationToken cancellationToken = default)
    {
      string url = $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/DataCollisions";
      _restService.AddToken(token);

      // An anonymous type takes its property names from these variables, so renaming the
      // parameters also renames the fields in the posted body.
      var t = new { startSyncDate, employeeId };
      var response = await _restService.PostAsync<List<DataCollisionResponse>>(url, t, "application/json", cancellationToken);
      response.CheckIsSuccessStatusCode();
      return response.Data;
    }
  }
}
