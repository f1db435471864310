/*
 * Pushes locally modified service agreement items to the server and then clears their dirty state.
 * Dirty rows are read through the unit of work and mapped one by one to ServiceAgreementItem post
 * models. They are wrapped in a PostModel and POSTed as JSON. Only after the response passes
 * CheckIsSuccessStatusCode are those ids marked finished and the unit of work completed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Core.Helpers;
using Sydabex.Core.Utils;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Extensions;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Sync.Models.Post.Agreements;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest
{
    internal sealed class ServiceAgreementService : HttpBaseService, IServiceAgreementService
    {
        private readonly ISyncUnitOfWork _uow;

        public ServiceAgreementService(IRestService restService, ISyncUnitOfWork uow) : base(restService)
        {
            _uow = uow;
        }

        public async Task UpdateServiceAgreementItemsAsync(string token, string domain, DateTime startSyncDate,
            CancellationToken cancellationToken = default)
        {
            var serviceAgreementItems = await _uow.ServiceAgreementItemRepository.GetDirtyAsync();
            // With nothing dirty, the method returns before setting a token or touching the
            // network.
            if (!serviceAgreementItems.Any())
            {
                return;
            }

            RestService.AddToken(token);
            var url = UrlUtils.ComposeBaseUrl(domain) + "/api/sync/UpdateAgreementItems";
            
            var serviceAgreementItemPost = serviceAgreementItems
                .Select(SydabexMapper.Map<ServiceAgreementItem>)
                .ToList();
            
            var res = await RestService.PostAsync<string>(url, new PostModel<List<ServiceAgreementItem>>(serviceAgreementItemPost), "application/json", cancellationToken);

            // Runs before the finish and commit steps. If it throws, both are skipped and the
            // items read above are left as they were.
            res.CheckIsSuccessStatusCode();

            await _uow.ServiceAgreementItemRepository.FinishDirtyAsync(serviceAgreementItems.SelectIds());
            // The unit-of-work commit comes last, after the repository has marked the posted ids
            // finished.
            await _uow.CompleteAsync();
        }
    }
}
