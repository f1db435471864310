/*
 * Reads the entities whose IsLocallyAdded flag is set from the synchronization context's Source
 * set, optionally narrowed by a specification, and returns them as arrays.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Database.Interfaces;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Context;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Interfaces;

namespace Sydabex.Mobile.Synchronization.Storage.Repositories.Base
{
    internal class SyncNewRepository<TEntity> : SynchronizationRepository<TEntity>, ISyncNewRepository<TEntity>
        where TEntity : BaseEntity, ILocallyAdded, new()
    {
        public SyncNewRepository(SynchronizationContext context)
            : base(context)
        {

        }

        public Task<TEntity[]> GetNewEntitiesAsync()
        {
            return Source
                .Where(item => item.IsLocallyAdded)
                .ToArrayAsync();
        }

        /// <summary>
        /// The specification's expression is added to the same query after the IsLocallyAdded
        /// filter, before ToArrayAsync runs, so only rows that pass both tests are returned.
        /// </summary>
        public Task<TEntity[]> GetNewEntitiesAsync(Specification<TEntity> specification)
        {
            return Source
                .Where(item => item.IsLocallyAdded)
                .Where(specification.ToExpression())
                .ToArrayAsync();
        }
    }
}
