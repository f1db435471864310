using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Entity;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Sydabex.Core.Persistance.BaseRepository
{


    /// <summary>
    /// This interface for use user repositories 
    /// </summary>
    public interface IRepository<TEntity> where TEntity : BaseEntity<int>
    {
        /// <summary>
        /// Exposes the raw EF Core set so callers can build queries beyond the helpers below;
        /// changes made through it still need the unit of work to be completed.
        /// </summary>
        DbSet<TEntity> Source { get; }


        /// <summary>
        /// AddRange from list to context 
        /// </summary>
        void AddRange(IEnumerable<TEntity> entities);

        /// <summary>
        /// Add one entity 
        /// </summary>
        void Add(TEntity entity);

        /// <summary>
        /// Remove entity 
        /// </summary>
        void Remove(TEntity entity);

        /// <summary>
        /// RemoveRange from list to context 
        /// </summary>
        void RemoveRange(IEnumerable<TEntity> entities);


        /// <summary>
        /// Get entities by ids 
        /// </summary>
        Task<List<TEntity>> GetEntitiesAsync(IEnumerable<int> entityIds);

        /// <summary>
        /// Get entities by Filter expression  
        /// </summary>
        Task<List<TEntity>> GetEnititiesByFilterAsync(Expression<System.Func<TEntity, bool>> expression);


        /// <summary>
        /// Marks the given records as no longer pending sync once the server has accepted them; ids
        /// are entity keys.
        /// </summary>
        Task FinishDirtyAsync(int[] ids);

        /// <summary>
        /// Returns records with local changes that still await synchronization.
        /// </summary>
        Task<List<TEntity>> GetDirtyAsync();
    }
}
