/*
 * Maintains the client links of the current company, taken from ISydabexContext as the vendor.
 * Existing links get their synchronization flag updated and missing ones are created; changes are
 * saved with CompleteAsync, and only after that is ClientsSynchronizationChanged published, so
 * listeners read stored data. The single-client update goes through the batch method with a
 * one-element array.
 */
namespace Sydabex.Services.Services.Commons
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Sydabex.Core.Events;
    using Sydabex.Core.Interfaces;
    using Sydabex.Data.Persistence.Uow;
    using Sydabex.Entities.Commons;
    using Sydabex.Services.Events.Commons;
    using Sydabex.Services.Services.Commons.Interfaces;

    /// <summary>
    /// Keeps the client companies of the current (vendor) company and their full-sync flags.
    /// </summary>
    internal sealed class ClientsService : IClientsService
    {
        private readonly IUnitOfWork _uow;
        private readonly ISydabexContext _sydabexContext;
        private readonly IEventPublisher _eventPublisher;

        public ClientsService(IUnitOfWork uow, ISydabexContext sydabexContext, IEventPublisher eventPublisher)
        {
            _uow = uow;
            _sydabexContext = sydabexContext;
            _eventPublisher = eventPublisher;
        }

        public async Task UpdateClientSynchronizationFlagAsync(int clientCompanyId, bool needSynchronize)
        {
            await SynchronizeAllClientsAsync(new[] { clientCompanyId }, needSynchronize);
        }

        /// <summary>
        /// Sets the flag on the existing client links and adds the missing ones with it.
        /// </summary>
        public async Task SynchronizeAllClientsAsync(IEnumerable<int> clientCompanyIds, bool shouldSynchronize)
        {
            var vendorCompanyId = _sydabexContext.CompanyId;
            var existingClients = await _uow.ClientsRepository.GetExistingClientsAsync(clientCompanyIds, vendorCompanyId);

            foreach (var client in existingClients)
            {
                client.UpdateSynchronizationFlag(shouldSynchronize);
            }

            // Except compares ids and also drops duplicates. For example, ids [3, 5, 5] with a
            // stored link for 3 create a single new link, for 5.
            var newClientCompanyIds = clientCompanyIds.Except(existingClients.Select(item => item.ClientCompanyId));
            _uow.ClientsRepository.AddRange(newClientCompanyIds.Select(id => Client.CreateNewClient(vendorCompanyId, id, shouldSynchronize)));

            // Unlike AddNewClientsAsync, this saves and publishes even when no id matched an
            // existing link or was new.
            await _uow.CompleteAsync();
            await _eventPublisher.PublishAsync(new ClientsSynchronizationChanged());
        }

        /// <summary>
        /// Adds the client companies the vendor has no link to yet, flagged for a full sync.
        /// </summary>
        public async Task AddNewClientsAsync(IEnumerable<int> clientCompanyIds)
        {
            var vendorCompanyId = _sydabexContext.CompanyId;
            var existingClientIds = await _uow.ClientsRepository.GetExistingClientIdsAsync(clientCompanyIds, vendorCompanyId);

            // Materialized once, so the emptiness check and AddRange see the same list.
            var newClients = clientCompanyIds.Except(existingClientIds)
                .Select(id => Client.CreateNewClient(vendorCompanyId, id, true))
                .ToList();

            // When nothing is new, nothing is saved and no event is published.
            if (!newClients.Any())
            {
                return;
            }

            _uow.ClientsRepository.AddRange(newClients);

            await _uow.CompleteAsync();
            await _eventPublisher.PublishAsync(new ClientsSynchronizationChanged());
        }
    }
}
