/*
 * Declares the storage contract for deleted-entity lookup records, adding to the shared
 * synchronization repository two queries that filter by an entity name string.
 */
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Base;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Storage.Repositories.Interfaces
{
    public interface IDeletedEntityLookupRepository : ISynchronizationRepository<DeletedEntityLookup>
    {
        Task<int[]> GetDeletedEntityIdsAsync(string entityName);

        /// <summary>
        /// Takes the name plus a set of ids and returns full lookup records as a list, whereas the
        /// query above returns only ids.
        /// </summary>
        Task<List<DeletedEntityLookup>> GetDeletedEntityLookupsAsync(string entityName, IEnumerable<int> entityIds);
    }
}
