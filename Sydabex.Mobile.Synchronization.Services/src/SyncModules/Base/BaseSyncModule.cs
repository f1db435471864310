using IdentityModel.OidcClient.Results;
using Sydabex.Authorization.Interfaces;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Entity;
using Sydabex.Core.Exceptions;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using Sydabex.Mobile.Synchronization.Services.Queuing;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Mobile.Synchronization.Services.Utils;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Sync.Models.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Http.Rest;
using Sydabex.Sync.Models.Responses.Assets;

namespace Sydabex.Mobile.Synchronization.Services.SyncModules.Base
{
  /// <summary>
  /// Shared download and delete logic for sync modules. Downloaded pages are handed to the queue
  /// manager instead of being written here directly.
  /// </summary>
  internal abstract class BaseSyncModule
  {
    protected readonly ISyncUnitOfWork _uow;

    private readonly ISynchronizationQueueManager _queueManager;

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseSyncModule"/> class.
    /// </summary>
    /// <param name="uow">Unit of work.</param>
    /// <param name="queueManager">Synchronization queue manager.</param>
    protected BaseSyncModule(ISyncUnitOfWork uow, ISynchronizationQueueManager queueManager)
    {
      _uow = uow;
      _queueManager = queueManager;
    }

    /// <summary>
    /// Reports locally tombstoned ids of TEntity to the server. The local tombstones are cleared
    /// only after the server returns a success status, so a failed request leaves them in place for
    /// the next sync.
    /// </summary>
    protected async Task DeleteAsync<TEntity>(
      SyncModuleDescriptor descriptor,
      string path,
      Func<DeleteRequest, string, string, string, CancellationToken, Task<RestResponse<string>>> httpRequest,
      CancellationToken cancellationToken = default)
      where TEntity : BaseEntity
    {
      string entityName = typeof(TEntity).Name;
      int[] tombstonedIds = await _uow.DeletedEntityLookupRepository.GetDeletedEntityIdsAsync(entityName);
      // With no tombstones, no request is made at all.
      if (!tombstonedIds.Any())
      {
        return;
      }

      DeleteRequest deleteRequest = new DeleteRequest(tombstonedIds);
      var res = await httpRequest(deleteRequest, descriptor.Token, descriptor.Domain, path, cancellationToken);
      //ensure it's success
      res.CheckIsSuccessStatusCode();
      //recording the deletion of entities on the server side
      await ClearDeletedEntitiesInfoAsync(entityName, tombstonedIds);
    }

    /// <summary>
    /// Downloads changes for one table since its last recorded sync. It then queues a final
    /// container that marks the table as complete for this sync run.
    /// </summary>
    protected async System.Threading.Tasks.Task ExecuteAsync<TEntity, TResult>(
      SyncModuleDescriptor descriptor,
      Func<SyncRequest, CancellationToken, Task<RestResponse<List<TResult>>>> httpRequest,
      bool needRequestDataSeparately = false,
      bool participateInInternalSync = true,
      string? tableName = default,
      int? recordsCountInRequest = default,
      CancellationToken cancellationToken = default)
      where TEntity : BaseEntity
      where TResult : BaseResponse
    {
      // A positive ThrottlingDelay adds that many milliseconds before every table.
      if (Settings.ThrottlingDelay > 0)
      {
        //simulate a long request
        await Task.Delay(Settings.ThrottlingDelay);
      }

      // Sync settings and the final container are keyed by this name, which defaults to the entity
      // type name.
      tableName ??= typeof(TEntity).Name;

      var syncSetting = await _uow.SyncRepository.GetSyncSettingsAsync(descriptor.CompanyId, tableName);

      // The return comes before any download and before the final container is queued, so no
      // completion marker is pushed for this table.
      if (descriptor.IsInternalSynchronization && !participateInInternalSync)
      {
        //this means that even during an internal sync we do not want to include the most recent changes
        //since the Tablet is the source of these changes we assume the server already has these changes
        return;
      }

      if (descriptor.IsInternalSynchronization || !needRequestDataSeparately)
      {
        // For internal sync, participating tables ask only for the module's own company.
        // Non-participating tables use the client company ids.
        var syncRequest = SyncRequest.Create(descriptor.StartSyncDate, syncSetting?.LastSyncOnUtc, participateInInternalSync ? [descriptor.CompanyId] : descriptor.ClientCompanyIds, recordsCountInRequest, true);
        var internalSynchronizationDescriptor = descriptor.CreateForInternal();
        await DownloadInParallelAsync<TResult, TEntity>(internalSynchronizationDescriptor, syncRequest, httpRequest, cancellationToken);
      }
      else
      {
        // Client and vendor data are requested separately: the vendor data in one sequential
        // download, then the clients in parallel chunks.
        var clientsSyncRequest = SyncRequest.Create(descriptor.StartSyncDate, syncSetting?.LastSyncOnUtc, descriptor.ClientCompanyIds, recordsCountInRequest, getVendorCompanyData: false);
        var vendorSyncRequest = SyncRequest.Create(descriptor.StartSyncDate, syncSetting?.LastSyncOnUtc, clientCompanyIds: null, recordsCountInRequest, getVendorCompanyData: true);
        // Vendor data is downloaded fully before the client chunks start.
        await DownloadAsync<TResult, TEntity>(descriptor, vendorSyncRequest, httpRequest, cancellationToken);
        await DownloadInParallelAsync<TResult, TEntity>(descriptor, clientsSyncRequest, httpRequest, cancellationToken);
      }

      await _queueManager.PushAsync(SynchronizingEntityContainer.CreateFinalDefaultEntityContainer(
        tableName,
        descriptor.CompanyId,
        descriptor.EmployeeId,
        descriptor.StartSyncDate,
        descriptor.SynchronizingModuleNumber));
    }

    /// <summary>
    /// Splits the client ids into chunks of 50 and downloads at most two chunks at a time. For
    /// example, 120 clients become chunks of 50, 50 and 20.
    /// </summary>
    protected async Task DownloadInParallelAsync<TResult, TEntity>(
      SyncModuleDescriptor descriptor,
      SyncRequest syncRequest,
      Func<SyncRequest, CancellationToken, Task<RestResponse<List<TResult>>>> httpRequest,
      CancellationToken cancellationToken = default)
      where TResult : BaseResponse
      where TEntity : BaseEntity
    {
      // An internal sync is never chunked; it does a single sequential download.
      if (descriptor.IsInternalSynchronization)
      {
        await DownloadAsync<TResult, TEntity>(descriptor, syncRequest, httpRequest, cancellationToken);
        return;
      }

      //here we may face and issue with the memory consumption due to the fact that we are downloading the Clients data un parallel
      var chunks = CollectionExtension.Split(descriptor.ClientCompanyIds, 50).Select(clients => clients.ToArray()).ToArray();
      //parallel request also may lead to a problem with memory consumption if we have a lot of chunks
      using var throttler = new SemaphoreSlim(2, 2);

      // Each chunk works on its own copy of the request, because DownloadAsync advances the paging
      // state in place.
      await Task.WhenAll(chunks.Select(async clientCompanyIds =>
      {
        await throttler.WaitAsync(cancellationToken);
        var request = syncRequest.CreateCopy(clientCompanyIds: clientCompanyIds);
        try
        {
          await DownloadAsync<TResult, TEntity>(descriptor, request, httpRequest, cancellationToken);
        }
        finally
        {
          throttler.Release();
        }
      }).ToList());
    }

    /// <summary>
    /// Pages through the results until the server returns an empty batch. Each page moves the
    /// cursor to the last record's Id, or to its CreatedOnUtc for entities that have no Id.
    /// </summary>
    private async Task DownloadAsync<TResult, TEntity>(
      SyncModuleDescriptor descriptor,
      SyncRequest syncRequest,
      Func<SyncRequest, CancellationToken, Task<RestResponse<List<TResult>>>> httpRequest,
      CancellationToken cancellationToken = default)
      where TResult : BaseResponse
      where TEntity : BaseEntity
    {
      //to get an ability to handle messages for each batch
      string resultType = typeof(TResult).Name.Replace("Response", "Data");
      // The boundaries reported are the first and last client id in the request, or 0 when the
      // list is empty.
      descriptor.PushNotificationAboutClientsData(resultType, syncRequest.ClientCompanyIds.FirstOrDefault(), syncRequest.ClientCompanyIds.LastOrDefault());
      int downloaded = 0;
      while (true)
      //using the while loop for dealing with limitation of records count(PAGINATION - if an offset is not null we request new batch)
      {
        //request the data from the server
        var response = await httpRequest(syncRequest, cancellationToken);
        if (!response.IsSuccessStatusCode)
        {
          // Only a 401 with single sign-on available gets a token refresh. Any other failure
          // throws immediately.
          if (response.StatusCode != HttpStatusCode.Unauthorized || !Settings.IsSingleSignOnAvailable)
          {
            throw new SyncException(response.GetResponseMessage(), response.StatusCode);
          }
          // The token is refreshed once and the request retried once. A failed retry throws.
          var result = await RefreshTokenAsync();
          if (result is not null && !result.IsError)
          {
            UpdateTokens(result);
            response = await httpRequest(syncRequest, cancellationToken);
            if (!response.IsSuccessStatusCode)
            {
              throw new SyncException(response.GetResponseMessage(), response.StatusCode);
            }
          }
          else
          {
            // A refresh that is null or returns an error becomes a SyncException with no status
            // code.
            throw new SyncException(response.GetResponseMessage(), null);
          }
        }
        // determine a lastSyncId to get the next single batch
        if (response.Data.Any() && SyncUtil.IsIdExist(typeof(TResult).Name.Replace("Response", string.Empty)))
        {
          // The cursor is advanced before the page is queued, so the next request starts after
          // this page's last record.
          syncRequest.UpdateLastSyncId(response.Data.Last().Id);
        }
        // determine a lastSyncOnUtc to get the next batch for those entities that haven't ID
        if (response.Data.Any() && !SyncUtil.IsIdExist(typeof(TResult).Name.Replace("Response", string.Empty)))
        {
          // This cast assumes that every entity without an Id is an AssetServiceForecastResponse;
          // any other type throws here.
          syncRequest.UpdateLastSyncOnUtc((response.Data.Last() as AssetServiceForecastResponse)!.CreatedOnUtc);
        }

        //apply data to the local database if we don't have errors
        if (response.Data.Count > 0)
        {
          // This is a running total across pages, used only in the progress notification.
          downloaded += response.Data.Count;
          descriptor.PushNotificationAboutVendorData(resultType, downloaded, syncRequest.ClientCompanyIds.FirstOrDefault(), syncRequest.ClientCompanyIds.LastOrDefault());
          var container = SynchronizingEntityContainer.CreateDataContainer(response.Data.ToModel<IEnumerable<TEntity>>());
          await _queueManager.PushAsync(container);
        }

        //once we retrieved the data we shouldn't request new data until we write to DB the retrieved.
        if (response.Data.Count == 0)
        {
          // Only an empty page ends the loop, so every download costs at least one extra request.
          break;
        }
      }
    }
    /// <summary>
    /// Performs token renewal based on the refresh token. If it cannot be renewed(refresh token is missing), it returns null
    /// </summary>
    /// <returns>Containing the user's tokens</returns>
    private async Task<RefreshTokenResult?> RefreshTokenAsync()
    {
      // The single sign-on service is resolved at call time rather than injected.
      ISingleSignOnService singleSignOnService = DependencyResolver.Resolve<ISingleSignOnService>();
      return await singleSignOnService.RefreshTokenAsync(Settings.RefreshToken);
    }

    /// <summary>
    /// Overwrites the stored tokens globally, so later requests and other parallel chunks pick up
    /// the new tokens.
    /// </summary>
    private void UpdateTokens(RefreshTokenResult result)
    {
      Settings.AccessToken = result.AccessToken;
      Settings.IdentityToken = result.IdentityToken;
      Settings.RefreshToken = result.RefreshToken;
    }

    private async System.Threading.Tasks.Task ClearDeletedEntitiesInfoAsync(string entityName, IEnumerable<int> entityIds)
    {
      // Only lookups that match both the entity name and the sent ids are removed; anything
      // tombstoned after the request was built stays in place.
      List<DeletedEntityLookup> deletedEntityLookups = await _uow.DeletedEntityLookupRepository.GetDeletedEntityLookupsAsync(entityName, entityIds);
      if (deletedEntityLookups.Any())
      {
        //Delete records of deleted entities
        _uow.DeletedEntityLookupRepository.RemoveRange(deletedEntityLookups);
        await _uow.CompleteAsync();
      }
    }
  }
}
