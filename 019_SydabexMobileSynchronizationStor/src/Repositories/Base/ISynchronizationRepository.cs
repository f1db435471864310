using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Entity;
using Sydabex.Core.Persistance.BaseRepository;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Interfaces;

namespace Sydabex.Mobile.Synchronization.Storage.Repositories.Base
{
    /// <summary>
    /// Repository of a synchronized table: the usual queries plus the writes that apply server
    /// data to the local context.
    /// </summary>
    public interface ISynchronizationRepository<TEntity> : IRepository<TEntity>, IAddSynchronized
        where TEntity : BaseEntity<int>
    {
        /// <summary>
        /// Removes the local rows with the given ids that the server reported as deleted.
        /// </summary>
        Task RemoveServerDeletedAsync(IEnumerable<int> entityIds);
    }
}
