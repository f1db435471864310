/*
 * Defines the generic contract that every repository interface here except one inherits. It fixes
 * the entity to an int key and offers a queryable source, single and batch lookups by id, and
 * staging of adds and removes.
 */
using Sydabex.Core.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Base.Interfaces
{
    public interface IBaseOrderRepository<TEntity> where TEntity : BaseEntity<int>
    {
        /// <summary>
        /// This is IQueryable, so callers can chain filters and projections onto it, and the query
        /// runs only when it is enumerated or awaited.
        /// </summary>
        IQueryable<TEntity> Source { get; }

        Task<TEntity> FindAsync(int id);

        /// <summary>
        /// Add, AddRange, Remove and RemoveRange return void, and no member declared here saves, so
        /// persisting these changes happens outside this interface.
        /// </summary>
        void Add(TEntity entity);

        void AddRange(IEnumerable<TEntity> entities);

        void Remove(TEntity entity);

        void RemoveRange(IEnumerable<TEntity> entities);

        Task<List<TEntity>> GetEntitiesAsync(int[] ids);

        /// <summary>
        /// Returns a query rather than the entity, so a caller can shape the single-row result, for
        /// example with a projection, before it runs.
        /// </summary>
        IQueryable<TEntity> GetEntityAsSource(int id);
    }
}
