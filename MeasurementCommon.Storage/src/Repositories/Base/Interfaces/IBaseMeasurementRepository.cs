using Sydabex.Core.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Repositories.Base.Interfaces
{
    /// <summary>
    /// Generic contract behind every measurement repository; TEntity must derive from BaseEntity,
    /// and all ids are int keys.
    /// </summary>
    public interface IBaseMeasurementRepository<TEntity> where TEntity : BaseEntity<int>
    {
        /// <summary>
        /// Returns the IQueryable of the entity source
        /// </summary>
        IQueryable<TEntity> Source { get; }

        /// <summary>
        /// Finds an entity with the given primary key values. If an entity with the given primary key values
        /// is being tracked by the contex, then it is returned immediately without making a request to the database.
        /// Otherwise, a query is made to the repositories baee, and the result is attched to the context and
        /// returned. If no entity is found, then null is returned.
        /// </summary>
        /// <param name="id">The value of the primary key for the entity to be found.</param>
        /// <returns>A task that represents the asynchronous find operation. The task result contains the found entity, or null.</returns>
        Task<TEntity> FindAsync(int id);

        /// <summary>
        /// Adds a new entity to database set
        /// </summary>
        /// <param name="entity">A TEntity instance to Insert to database</param>
        void Add(TEntity entity);

        /// <summary>
        /// Adds a range of new entities to database set
        /// </summary>
        /// <param name="entities">Entity collection to Insert to database</param>
        void AddRange(IEnumerable<TEntity> entities);

        /// <summary>
        /// Removes a specified entity from the database set
        /// </summary>
        /// <param name="entity">Specified entity to be removed from database set</param>
        void Remove(TEntity entity);

        /// <summary>
        /// Removes a specified range of entities from the database set        
        /// </summary>
        /// <param name="entities">Set of entities to be removed from database set</param>
        void RemoveRange(IEnumerable<TEntity> entities);

        /// <summary>
        /// Gets a range of entities with thi given id array of the entity.
        /// </summary>
        /// <param name="ids">The value of the primary key array for the entities.</param>
        /// <returns>A task that represents the asynchronous find operation. The task result contains the found entities.</returns>
        Task<List<TEntity>> GetEntitiesAsync(int[] ids);

        /// <summary>
        /// Returns a query for the single id rather than a loaded entity, so callers can add
        /// includes or projections before it runs; an unknown id yields an empty query.
        /// </summary>
        IQueryable<TEntity> GetEntityAsSource(int id);
    }
}
