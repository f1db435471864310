/*
 * Downloads offline order numbers for one company and puts them on the synchronization queue.
 * DownloadOfflineOrderNumbersAsync reports progress, asks the order number service for numbers
 * based on the descriptor's count of numbers left, and passes the returned array to
 * UpsertOrderNumbersAsync. That method turns each number into an OfflineOrderNumber for the
 * descriptor's company and pushes them as one data container. It then pushes a final container
 * tagged "OfflineOrderNumber" with the company, the current employee and the UTC time. An empty
 * array pushes neither container.
 */
using Sydabex.Core.Interfaces;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using Sydabex.Mobile.Synchronization.Services.Queuing;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models.Orders.OrderNumbers;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Mobile.Synchronization.Services.SyncModules.Base;

namespace Sydabex.Mobile.Synchronization.Services.SyncModules
{
    sealed class OrderNumbersModule : ISyncOrderNumbersModule
    {

        private readonly IOfflineOrderNumberService _serviceProviderService;
        private readonly ISyncUnitOfWork _uow;
        private readonly ISydabexContext _sydabexContext;
        private readonly ISynchronizationQueueManager _synchronizationQueueManager;


        public OrderNumbersModule(IOfflineOrderNumberService serviceProviderService, ISyncUnitOfWork uow, ISydabexContext sydabexContext, ISynchronizationQueueManager synchronizationQueueManager)
        {
            _serviceProviderService = serviceProviderService;
            _uow = uow;
            _sydabexContext = sydabexContext;
            _synchronizationQueueManager = synchronizationQueueManager;
        }

        /// <summary>
        /// onSyncing is invoked without a null check, so callers must pass a delegate even if they
        /// ignore the messages.
        /// </summary>
        public async Task DownloadOfflineOrderNumbersAsync(RequestOfflineNumbersDescriptor descriptor, Action<string> onSyncing, CancellationToken cancellationToken = default)
        {
            onSyncing("Downloading ServiceOrderNumbers...");
          

            var request = new OfflineNumbersRequest
            {
                OrderNumbersLeft = descriptor.OrderNumbersLeft
            };


            // The cancellation token only reaches the service call; once the numbers have arrived,
            // queuing runs without it and cannot be cancelled.
            var orderNumbers = await _serviceProviderService.RequestOrderNumbers(request, descriptor, cancellationToken);
            await UpsertOrderNumbersAsync(orderNumbers, descriptor);
        }

        /// <summary>
        /// queue offline numbers for upsert to database.
        /// </summary>
        public async Task UpsertOrderNumbersAsync(int[] orderNumbers, RequestOfflineNumbersDescriptor descriptor)
        {
            // With no numbers nothing is pushed, not even the final container; a null array throws
            // here instead.
            if (orderNumbers.Length == 0)
            {
                return;
            }


            // Example: numbers [501, 502] with CompanyId 7 give two records, {7, 501} and {7,
            // 502}; ToArray builds them all before the push.
            var results = orderNumbers.Select(orderNumber => new OfflineOrderNumber
            {
                CompanyId = descriptor.CompanyId,
                OrderNumber = orderNumber
            }).ToArray();

            await _synchronizationQueueManager.PushAsync(SynchronizingEntityContainer.CreateDataContainer(results));

            // Awaited after the data push, so the final container always enters the queue behind
            // the numbers it accompanies.
            await _synchronizationQueueManager.PushAsync(SynchronizingEntityContainer.CreateFinalDefaultEntityContainer("OfflineOrderNumber", descriptor.CompanyId, _sydabexContext.EmployeeId, DateTime.UtcNow, 13));
        }
    }
}
