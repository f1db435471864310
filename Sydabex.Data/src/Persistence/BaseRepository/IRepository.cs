using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Entity;

namespace Sydabex.Data.Persistence.BaseRepository
{
    /// <summary>
    /// Generic contract of the local database repositories. Add and Remove only stage changes; the
    /// unit of work writes them.
    /// </summary>
    public interface IRepository<TEntity> where TEntity : BaseEntity
    {
        DbSet<TEntity> Source { get; }

        Task<TEntity> FindAsync(int id, bool asNoTracking = false);

        Task<TEntity> GetEntityOrDefaultAsync(int id);

        Task<List<TEntity>> GetEntitiesAsync(IEnumerable<int> ids);

        IQueryable<TEntity> GetEntityAsSource(params int[] ids);

        void Add(TEntity entity);

        void AddRange(IEnumerable<TEntity> entities);

        /// <summary>
        /// Stages the entity and, when saveChanges is true, saves the context at once.
        /// </summary>
        void Add(TEntity entity, bool saveChanges);

        void AddRange(IEnumerable<TEntity> entities, bool saveChanges);

        void Remove(TEntity entity);

        void RemoveRange(IEnumerable<TEntity> entities);
    }
}
