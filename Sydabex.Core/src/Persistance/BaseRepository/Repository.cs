/*
 * Wraps one entity set of an IDatabaseContext. Source asks the context for the set on every
 * access, the add and remove methods stage changes on it, and the query methods filter in the
 * database and return lists. FinishDirtyAsync and GetDirtyAsync both work on the IsDirty flag that
 * BaseEntity carries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Entity;
using Sydabex.Database.Context;

namespace Sydabex.Core.Persistance.BaseRepository
{
    /// <summary>
    /// Generic repository over one entity set of a context. Add and Remove only stage changes;
    /// they are written when the unit of work completes.
    /// </summary>
    public class Repository<TEntity> : IRepository<TEntity> where TEntity : BaseEntity<int>
    {
        private readonly IDatabaseContext _context;

        public Repository(IDatabaseContext context)
        {
            _context = context;
        }

        public DbSet<TEntity> Source => _context.Set<TEntity>();

        public void AddRange(IEnumerable<TEntity> entities)
        {
            Source.AddRange(entities);
        }

        public void Add(TEntity entity)
        {
            Source.Add(entity);
        }

        public void Remove(TEntity entity)
        {
            Source.Remove(entity);
        }

        public void RemoveRange(IEnumerable<TEntity> entities)
        {
            Source.RemoveRange(entities);
        }

        /// <summary>
        /// The id sequence becomes a Contains filter inside the query; ids with no matching row are
        /// skipped, so the list can be shorter than the input.
        /// </summary>
        public Task<List<TEntity>> GetEntitiesAsync(IEnumerable<int> entityIds)
        {
            return Source.Where(item => entityIds.Contains(item.Id)).ToListAsync();
        }

        public Task<List<TEntity>> GetEnititiesByFilterAsync(Expression<System.Func<TEntity, bool>> expression)
        {
            return Source.Where(expression).ToListAsync();
        }

        /// <summary>
        /// Clears IsDirty only on the loaded, tracked entities in memory; nothing is saved here, so
        /// the cleared flags last only if the context is saved afterwards.
        /// </summary>
        public async Task FinishDirtyAsync(int[] ids)
        {
            var entities = await Source.Where(item => ids.Contains(item.Id)).ToListAsync();

            foreach (var entity in entities)
            {
                entity.IsDirty = false;
            }
        }

        public Task<List<TEntity>> GetDirtyAsync()
        {
            return Source.Where(item => item.IsDirty).ToListAsync();
        }
    }
}
