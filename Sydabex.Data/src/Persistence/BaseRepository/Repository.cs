/*
 * Base of the local repositories. Source re-reads the context's set for TEntity, the lookups
 * filter by Id in the database, and Add and Remove only stage changes on the shared
 * DatabaseContext. The overloads taking saveChanges stage first and then, when the flag is true,
 * save the whole context at once, which also writes any other changes pending on it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Entity;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Persistence.BaseRepository
{
    /// <summary>
    /// Base of the repositories over one entity set of the local DatabaseContext.
    /// </summary>
    public class Repository<TEntity> : IRepository<TEntity> where TEntity : BaseEntity
    {
        protected readonly DatabaseContext _context;

        public Repository(DatabaseContext context)
        {
            _context = context;
        }

        public DbSet<TEntity> Source => _context.Set<TEntity>();

        /// <summary>
        /// Returns null when no row has the id. With asNoTracking the entity comes back detached,
        /// so later edits to it are not picked up by a save. Without it, the result is the same as
        /// GetEntityOrDefaultAsync.
        /// </summary>
        public Task<TEntity> FindAsync(int id, bool asNoTracking = false)
        {
            IQueryable<TEntity> source = Source;
            if (asNoTracking)
            {
                source = source.AsNoTracking();
            }

            return source.FirstOrDefaultAsync(item => item.Id == id);
        }

        public Task<TEntity> GetEntityOrDefaultAsync(int id)
        {
            return Source.FirstOrDefaultAsync(item => item.Id == id);
        }

        public Task<List<TEntity>> GetEntitiesAsync(IEnumerable<int> ids)
        {
            return Source.Where(item => ids.Contains(item.Id)).ToListAsync();
        }

        /// <summary>
        /// Returns a query, not results; nothing runs until the caller enumerates it, so the caller
        /// can filter or project it further first.
        /// </summary>
        public IQueryable<TEntity> GetEntityAsSource(params int[] ids)
        {
            return Source.Where(item => ids.Contains(item.Id));
        }

        public void Add(TEntity entity)
        {
            Source.Add(entity);
        }

        public void AddRange(IEnumerable<TEntity> entities)
        {
            Source.AddRange(entities);
        }

        public void Add(TEntity entity, bool saveChanges)
        {
            Add(entity);
            SaveIf(saveChanges);
        }

        public void AddRange(IEnumerable<TEntity> entities, bool saveChanges)
        {
            AddRange(entities);
            SaveIf(saveChanges);
        }

        // Saves through the context's SaveChangesAsync, which stamps ids, timestamps and flags.
        private void SaveIf(bool saveChanges)
        {
            if (saveChanges)
            {
                // Blocks the calling thread until the asynchronous save finishes, because these
                // overloads are synchronous.
                _context.CompleteAsync().GetAwaiter().GetResult();
            }
        }

        public void Remove(TEntity entity)
        {
            Source.Remove(entity);
        }

        public void RemoveRange(IEnumerable<TEntity> entities)
        {
            Source.RemoveRange(entities);
        }
    }
}
