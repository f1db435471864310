/*
 * Pushes locally created addresses to the server, then rewrites the local database so each of
 * those addresses carries the key the server assigned. SendAddressesAsync reads new addresses
 * through the unit of work and sends them with the token, domain and sync times from the
 * descriptor. It gets back per-item results. Because an address key changes, each service order,
 * site, company and client-vendor that points at it is first moved onto a temporary copy whose id
 * is shifted by Constants.ExtraOverlapValue, then onto the new row. The unit of work is saved
 * after each stage, so the order of the steps matters.
 */
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Sync.Entities.Put.ServerOutput;
using Sydabex.Core.Persistance.BaseRepository;
using Sydabex.Core.Utils;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;
using Sydabex.Mobile.Synchronization.Domain.Models.Sites;
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using Sydabex.Mobile.Synchronization.Services.Extensions;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Extensions;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

namespace Sydabex.Mobile.Synchronization.Services.Services.Sync
{
    internal sealed class SyncCompanyService : ISyncCompanyService
    {
        /// <summary>
        /// Server client; only AddAddressesAsync is called from this class.
        /// </summary>
        private readonly ICompanyService _httpCompanyService;
        /// <summary>
        /// Gives the repositories and the CompleteAsync save step that every stage below relies on.
        /// </summary>
        private readonly ISyncUnitOfWork _uow;

        public SyncCompanyService(ICompanyService companyService, ISyncUnitOfWork uow)
        {
            this._httpCompanyService = companyService;
            this._uow = uow;
        }

        public async Task SendAddressesAsync(SyncModuleDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var addresses = await _uow.AddressRepository.GetNewEntitiesAsync();
            // With no new local addresses, no server call is made.
            if (!addresses.Any())
            {
                return;
            }

            // Each local address is mapped to the put model, and the descriptor's
            // RealStartSyncDate is passed as the session id.
            var addedItems = await _httpCompanyService.AddAddressesAsync(
                items: addresses.Select(SydabexMapper.Map<Sydabex.Sync.Models.Put.Companies.Address>).ToList(),
                token: descriptor.Token,
                domain: descriptor.Domain,
                lastSyncOnUtc: descriptor.LastSyncOnUtc,
                sessionId: descriptor.RealStartSyncDate,
                cancellationToken: cancellationToken);

            // Original ids are read before unchanged items are dropped on the next line, so they
            // cover every inserted result the server returned.
            var originalIds = addedItems.GetOriginalNullableIdsFromInserted();
            addedItems.RemoveNotChangedItems();

            // If nothing is left after filtering, there are no keys to rewrite and the local data
            // stays as it is.
            if (Sydabex.Core.Lib.Extensions.CollectionExtension.Empty(addedItems))
            {
                return;
            }

            // The local rows to be replaced are those whose ids match the original ids of the
            // server's inserted results.
            var oldAddresses = addresses.GetChangedEntities(addedItems.GetOriginalIdsFromInserted());

            // Two separate clones are made from the same rows: this set takes the server keys, and
            // the set below keeps the old key shifted by the overlap value.
            var newAddresses = oldAddresses.SelectByIds(originalIds).Select(x => x.CloneProperties(true)).ToList();
            newAddresses.UpdatePrimaryKeyFromServerAddedEntities(addedItems);

            var addressesWithOverlapIds = oldAddresses.SelectByIds(originalIds).Select(x => x.CloneProperties(true)).ToList();

            // Example: a local address with id 5 gets a placeholder with id 5 + ExtraOverlapValue,
            // a distinct key that can be saved while row 5 still exists.
            foreach (var address in addressesWithOverlapIds)
            {
                address.Id += Constants.ExtraOverlapValue;
            }
            _uow.AddressRepository.AddRange(addressesWithOverlapIds);
            // The placeholders are saved here, before any dependent is pointed at them.
            await _uow.CompleteAsync();

            // Every dependent that references an affected address in any of its address columns is
            // loaded: service orders, sites and companies have billing and shipping columns, and
            // client-vendors have four.
            var serviceOrders = await _uow.ServiceOrderRepository.GetEnititiesByFilterAsync(
                item => originalIds.Contains(item.BillingAddressId) || originalIds.Contains(item.ShippingAddressId));

            var sites = await _uow.SiteRepository.GetEnititiesByFilterAsync(
                item => originalIds.Contains(item.BillingAddressId) || originalIds.Contains(item.ShippingAddressId));

            var companies = await _uow.CompanyRepository.GetEnititiesByFilterAsync(
                item => originalIds.Contains(item.BillingAddressId) || originalIds.Contains(item.ShippingAddressId));

            var clientVendors = await _uow.ClientVendorRepository.GetEnititiesByFilterAsync(
                item => originalIds.Contains(item.ClientBillingAddressId)
                    || originalIds.Contains(item.ClientShippingAddressId)
                    || originalIds.Contains(item.VendorBillingAddressId)
                    || originalIds.Contains(item.VendorShippingAddressId));

            // Both columns are shifted on every loaded item, so a site with BillingAddressId 5 now
            // refers to placeholder 5 + ExtraOverlapValue.
            serviceOrders.ForEach(item =>
            {
                item.BillingAddressId = item.BillingAddressId + Constants.ExtraOverlapValue;
                item.ShippingAddressId = item.ShippingAddressId + Constants.ExtraOverlapValue;
            });

            sites.ForEach(item =>
            {
                item.BillingAddressId = item.BillingAddressId + Constants.ExtraOverlapValue;
                item.ShippingAddressId = item.ShippingAddressId + Constants.ExtraOverlapValue;
            });

            companies.ForEach(item =>
            {
                item.BillingAddressId = item.BillingAddressId + Constants.ExtraOverlapValue;
                item.ShippingAddressId = item.ShippingAddressId + Constants.ExtraOverlapValue;
            });

            clientVendors.ForEach(item =>
            {
                item.ClientBillingAddressId = item.ClientBillingAddressId + Constants.ExtraOverlapValue;
                item.ClientShippingAddressId = item.ClientShippingAddressId + Constants.ExtraOverlapValue;
                item.VendorBillingAddressId = item.VendorBillingAddressId + Constants.ExtraOverlapValue;
                item.VendorShippingAddressId = item.VendorShippingAddressId + Constants.ExtraOverlapValue;
            });

            // Dependents now refer to the placeholders when the old rows are deleted in this save.
            _uow.AddressRepository.RemoveRange(oldAddresses);
            await _uow.CompleteAsync();

            // The server-keyed rows are staged here and linked to dependents through navigation
            // properties rather than ids; the final save writes them.
            _uow.AddressRepository.AddRange(newAddresses);

            // For each inserted result, dependents are matched by the shifted original id, such as
            // 5 + ExtraOverlapValue. Each matching column's navigation property is set to the new
            // row found by that result's ServerId.
            foreach (var newItem in addedItems.GetInserted())
            {
                var newEntity = newAddresses.GetEntityByServerId(newItem.ServerId);

                var serviceOrdersToChange = serviceOrders.Where(item => item.BillingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue
                    || item.ShippingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();

                var sitesToChange = sites.Where(item => item.BillingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue
                    || item.ShippingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();

                var companiesToChange = companies.Where(item => item.BillingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue
                    || item.ShippingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();

                var clientVendorToChange = clientVendors.Where(item => item.ClientBillingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue
                    || item.ClientShippingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue
                    || item.VendorBillingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue
                    || item.VendorShippingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue).ToList();

                foreach (var item in serviceOrdersToChange)
                {
                    if (item.BillingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue)
                        item.BillingAddress = newEntity;
                    if (item.ShippingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue)
                        item.ShippingAddress = newEntity;
                }

                foreach (var item in sitesToChange)
                {
                    if (item.BillingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue)
                        item.BillingAddress = newEntity;
                    if (item.ShippingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue)
                        item.ShippingAddress = newEntity;
                }

                foreach (var item in companiesToChange)
                {
                    if (item.BillingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue)
                        item.BillingAddress = newEntity;
                    if (item.ShippingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue)
                        item.ShippingAddress = newEntity;
                }

                foreach (var item in clientVendorToChange)
                {
                    if (item.ClientBillingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue)
                        item.ClientBillingAddress = newEntity;
                    if (item.ClientShippingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue)
                        item.ClientShippingAddress = newEntity;
                    if (item.VendorBillingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue)
                        item.VendorBillingAddress = newEntity;
                    if (item.VendorShippingAddressId == newItem.OriginalId + Constants.ExtraOverlapValue)
                        item.VendorShippingAddress = newEntity;
                }
            }

            // The placeholders are removed in the same save that adds the server-keyed rows and
            // relinks the dependents.
            _uow.AddressRepository.RemoveRange(addressesWithOverlapIds);
            await _uow.CompleteAsync();
        }
    }
}
