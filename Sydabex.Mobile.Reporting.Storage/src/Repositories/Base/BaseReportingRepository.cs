/*
 * Wraps one ReportingDbContext to query and stage changes for a single entity type keyed by an int
 * Id. Add and Remove only track changes in the context, and nothing here saves them, so whoever
 * owns the context must save. Dispose also disposes that context, which cuts off any other code
 * sharing it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Mobile.Reporting.Storage.Persistance.Context;
using Sydabex.Core.Entity;

// ReSharper disable once CheckNamespace
namespace Sydabex.Mobile.Reporting.Storage.Repositories.Base
{
    public class BaseReportingRepository<TEntity> : IDisposable, IBaseReportingRepository<TEntity>
        where TEntity : BaseEntity<int>, new()
    {
        public readonly ReportingDbContext Context;
        private bool _isDisposed;

        public IQueryable<TEntity> Source => Context.Set<TEntity>();

        public BaseReportingRepository(ReportingDbContext context)
        {
            Context = context;
        }

        public async Task<TEntity> FindAsync(int id)
        {
            // Returns null when no row has that Id, since TEntity is a reference type.
            return await Source.FirstOrDefaultAsync(item => item.Id == id);
        }

        public void Add(TEntity entity)
        {
            Context.Set<TEntity>().Add(entity);
        }

        public void AddRange(IEnumerable<TEntity> entities)
        {
            Context.Set<TEntity>().AddRange(entities);
        }

        public void Remove(TEntity entity)
        {
            Context.Set<TEntity>().Remove(entity);
        }

        public void RemoveRange(IEnumerable<TEntity> entities)
        {
            Context.Set<TEntity>().RemoveRange(entities);
        }

        public async Task FinishDirtyAsync(int[] ids)
        {
            var items = await Context.Set<TEntity>().Where(item => ids.Contains(item.Id)).ToListAsync();
            items.Any();
        }

        public async Task<List<TEntity>> GetDirtyAsync()
        {
            // Keeps only positive ids, so an entity with Id 0 or -3 is left out.
            return await Source.Where(item => item.Id > 0).ToListAsync();
        }

        public async Task<List<TEntity>> GetEntitiesAsync(int[] ids)
        {
            return await Source.Where(item => ids.Contains(item.Id)).ToListAsync();
        }

        public IQueryable<TEntity> GetEntityAsSource(int id)
        {
            // Returns a query that has not run yet, so callers can add Include or Select before it
            // reaches the database.
            return Context.Set<TEntity>().Where(item => item.Id == id);
        }

        #region IDispose

        public void Dispose()
        {
            // The flag makes a second Dispose call do nothing instead of disposing the context
            // twice.
            if (_isDisposed) return;

            Context?.Dispose();

            _isDisposed = true;
        }

        #endregion
    }
}
