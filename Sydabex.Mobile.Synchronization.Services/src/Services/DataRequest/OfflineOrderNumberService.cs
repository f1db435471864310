/*
 * Fetches a batch of order numbers from the server for offline use: it attaches the descriptor's
 * token to the REST client, posts the body to the orders endpoint on the descriptor's domain,
 * checks the status, reports progress through the descriptor and returns the numbers.
 */
namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest
{
    #region List of Usings
    using System.Threading;
    using System.Threading.Tasks;
    using Sydabex.Mobile.Synchronization.Services.Descriptors;
    using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
    using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models.Orders.OrderNumbers;
    using Sydabex.Http.Rest;
    using Sydabex.Core.Utils;
    #endregion

    internal sealed class OfflineOrderNumberService : IOfflineOrderNumberService
    {
        private readonly IRestService _restService;

        public OfflineOrderNumberService(IRestService restService)
        {
            _restService = restService;
        }

        public async Task<int[]> RequestOrderNumbers(OfflineNumbersRequest body, RequestOfflineNumbersDescriptor descriptor, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The token is set on the injected REST service before the post so that this request
            // carries it.
            _restService.AddToken(descriptor.Token);
            var uri = $"{UrlUtils.ComposeBaseUrl(descriptor.Domain)}/api/orders/requestofflinenumbers";
            var response = await _restService.PostAsync<int[]>(uri, body, "application/json", cancellationToken);
            response.CheckIsSuccessStatusCode();
            var data = response.Data;
            var len = data.Length;
            // The count is appended only when positive: 5 numbers gives "Downloading
            // OrderNumbers...5", while an empty array adds no number.
            descriptor.OnSyncing(string.Concat("Downloading OrderNumbers..." + (len > 0 ? len.ToString() : "")));
            return data;
        }
    }
}
