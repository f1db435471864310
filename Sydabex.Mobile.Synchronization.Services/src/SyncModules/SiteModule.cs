/*
 * Downloads nine kinds of site-related records one after another, each through the inherited
 * ExecuteAsync with a delegate that calls the site service. Before each step Sync reports a
 * progress message and then awaits the step, so requests never overlap. An exception from any step
 * stops the remaining ones. Every delegate passes the descriptor's token and domain, plus the
 * cancellation token that ExecuteAsync hands it, and each endpoint path goes through two string
 * extensions to build that step's remaining arguments.
 */
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;
using Sydabex.Mobile.Synchronization.Domain.Models.Sites;
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using Sydabex.Mobile.Synchronization.Services.Extensions;
using Sydabex.Mobile.Synchronization.Services.Queuing;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Mobile.Synchronization.Services.SyncModules.Base;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Sync.Models.Responses.Commons;
using Sydabex.Sync.Models.Responses.Companies;
using Sydabex.Sync.Models.Responses.Sites;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.SyncModules
{
	/// <summary>
	/// Keeps only the site service; the unit of work and the queue manager live in the base class.
	/// </summary>
	internal class SiteModule : BaseSyncModule, ISyncModule
	{
		private readonly ISiteService _siteService;

		public SiteModule(ISiteService siteService, ISyncUnitOfWork uow, ISynchronizationQueueManager syncService) : base(
			uow, syncService)
		{
			_siteService = siteService;
		}

		/// <summary>
		/// onSyncing must not be null, because it is invoked before each of the nine steps. The
		/// caller's cancellationToken goes to every ExecuteAsync call, while each fetch forwards
		/// whichever token ExecuteAsync passes to its delegate.
		/// </summary>
		public async Task Sync(
			SyncModuleDescriptor descriptor,
			Action<string> onSyncing,
			CancellationToken cancellationToken = default)
		{
			onSyncing.Invoke("Downloading Site Addresses...");
			// Site addresses use the shared Address model and AddressResponse rather than a
			// site-specific type. This is the only step here that passes an extra string argument,
			// "SiteAddress", to ExecuteAsync ahead of the named cancellationToken.
			await ExecuteAsync<Address, AddressResponse>(descriptor,
				async (SyncRequest request, CancellationToken token) =>
					await _siteService.GetSiteAddressesAsync(request, descriptor.Token, descriptor.Domain, token),
				"api/sync/SiteAddresses".NeedRequestDataSeparately(),
				"api/sync/SiteAddresses".ParticipateInInternalSync(),
				"SiteAddress",
				cancellationToken: cancellationToken);

			onSyncing.Invoke("Downloading Sites...");
			// Both extension calls take the same path string, so changing this endpoint means
			// editing both occurrences.
			await ExecuteAsync<Site, SiteResponse>(descriptor,
				async (SyncRequest request, CancellationToken token) =>
					await _siteService.GetSitesAsync(request, descriptor.Token, descriptor.Domain, token),
				"api/sync/sites".NeedRequestDataSeparately(), "api/sync/sites".ParticipateInInternalSync(),
				cancellationToken: cancellationToken);

			onSyncing.Invoke("Downloading Environments...");
			// Environment is written fully qualified because the System namespace is imported, and
			// System.Environment would otherwise clash with the site model of that name.
			await ExecuteAsync<Domain.Models.Sites.Environment, EnvironmentResponse>(descriptor,
				async (SyncRequest request, CancellationToken token) =>
					await _siteService.GetEnvironmentsAsync(request, descriptor.Token, descriptor.Domain, token),
				"api/sync/Environments".NeedRequestDataSeparately(), "api/sync/Environments".ParticipateInInternalSync(),
				cancellationToken: cancellationToken);

			onSyncing.Invoke("Downloading Stations...");
			await ExecuteAsync<Station, StationResponse>(descriptor,
				async (SyncRequest request, CancellationToken token) =>
					await _siteService.GetStationsAsync(request, descriptor.Token, descriptor.Domain, token),
				"api/sync/Stations".NeedRequestDataSeparately(), "api/sync/Stations".ParticipateInInternalSync(),
				cancellationToken: cancellationToken);

			onSyncing.Invoke("Downloading EnvironmentFactors...");
			await ExecuteAsync<EnvironmentFactor, EnvironmentFactorResponse>(descriptor,
				async (SyncRequest request, CancellationToken token) =>
					await _siteService.GetEnvironmentFactorsAsync(request, descriptor.Token, descriptor.Domain, token),
				"api/sync/EnvironmentFactors".NeedRequestDataSeparately(),
				"api/sync/EnvironmentFactors".ParticipateInInternalSync(), cancellationToken: cancellationToken);

			onSyncing.Invoke("Downloading UncertaintyBudgets...");
			// Budgets, components and values are fetched in that order, and each is awaited before
			// the next one starts.
			await ExecuteAsync<UncertaintyBudget, UncertaintyBudgetResponse>(descriptor,
				async (SyncRequest request, CancellationToken token) =>
					await _siteService.GetUncertaintyBudgetsAsync(request, descriptor.Token, descriptor.Domain, token),
				"api/sync/UncertaintyBudgets".NeedRequestDataSeparately(),
				"api/sync/UncertaintyBudgets".ParticipateInInternalSync(), cancellationToken: cancellationToken);

			onSyncing.Invoke("Downloading UncertaintyComponents...");
			await ExecuteAsync<UncertaintyComponent, UncertaintyComponentResponse>(descriptor,
				async (SyncRequest request, CancellationToken token) =>
					await _siteService.GetUncertaintyComponentsAsync(request, descriptor.Token, descriptor.Domain, token),
				"api/sync/UncertaintyComponents".NeedRequestDataSeparately(),
				"api/sync/UncertaintyComponents".ParticipateInInternalSync(), cancellationToken: cancellationToken);

			onSyncing.Invoke("Downloading UncertaintyValues...");
			await ExecuteAsync<UncertaintyValue, UncertaintyValueResponse>(descriptor,
				async (SyncRequest request, CancellationToken token) =>
					await _siteService.GetUncertaintyValuesAsync(request, descriptor.Token, descriptor.Domain, token),
				"api/sync/UncertaintyValues".NeedRequestDataSeparately(),
				"api/sync/UncertaintyValues".ParticipateInInternalSync(), cancellationToken: cancellationToken);

			onSyncing.Invoke("Downloading SiteCertifications...");
			// This is the last step: Sync's task completes once this download finishes, and an
			// exception here reaches the caller only after all earlier steps have run.
			await ExecuteAsync<SiteCertification, SiteCertificationResponse>(descriptor,
				async (SyncRequest request, CancellationToken token) =>
					await _siteService.GetSiteCertificationsAsync(request, descriptor.Token, descriptor.Domain, token),
				"api/sync/SiteCertifications".NeedRequestDataSeparately(),
				"api/sync/SiteCertifications".ParticipateInInternalSync(),
				cancellationToken: cancellationToken);
		}
	}
}
