using Sydabex.Core.Entity;
using Sydabex.Core.Persistance.BaseRepository;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Interfaces;

namespace Sydabex.Mobile.Synchronization.Storage.Repositories.Base
{
    /// <summary>
    /// Repository of a synchronized table: the usual queries plus the writes that apply server
    /// data and server deletions to the local context.
    /// </summary>
    public interface ISynchronizationRepository<TEntity> : IRepository<TEntity>, IAddSynchronized, IRemoveServerDeletedEntities
        where TEntity : BaseEntity<int>
    {
    }
}
