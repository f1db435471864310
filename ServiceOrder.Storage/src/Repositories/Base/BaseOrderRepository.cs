/*
 * Generic Entity Framework Core repository for entities with an int Id, built on one
 * OrderDbContext that is handed in and then shared by every method. Add and AddRange give each
 * entity a new UniqueId before the context starts tracking it. FinishDirtyAsync clears IsDirty on
 * entities the context tracks. None of these methods call SaveChanges, so adds, removes and
 * cleared flags reach the database only when that context is saved. Dispose also disposes the
 * context, so any other holder of the same instance loses it.
 */
using Microsoft.EntityFrameworkCore;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using ServiceOrderCommon.Domain.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ServiceOrder.Storage.Repositories.Base
{
    /// <summary>
    /// Clase base para todos los repositorios
    /// </summary>
    public class BaseOrderRepository<TEntity> : IDisposable, IBaseOrderRepository<TEntity>
        where TEntity : BaseServiceOrderCommonEntity<int>, new()
    {
        #region Fields
        public readonly OrderDbContext Context;
        #endregion

        #region Properties
        /// <summary>
        /// Each enumeration runs a new database query, and the entities it returns are tracked by
        /// the shared context.
        /// </summary>
        public IQueryable<TEntity> Source => Context.Set<TEntity>();
        #endregion

        #region Fields
        private bool _isDisposed;
        #endregion

        #region Constructors
        public BaseOrderRepository(OrderDbContext context)
        {
            Context = context;
        }
        #endregion

        #region CRUD
        public async Task<TEntity> FindAsync(int id)
        {
            // Runs a query every time, even when the entity is already tracked, and returns null
            // when no row has this id.
            return await Source.FirstOrDefaultAsync(item => item.Id == id);
        }

        public void Add(TEntity entity)
        {
            // Overwrites any UniqueId the caller set.
            entity.UniqueId = Guid.NewGuid();
            Context.Set<TEntity>().Add(entity);
        }

        public void AddRange(IEnumerable<TEntity> entities)
        {
            foreach (var entity in entities)
            {
                entity.UniqueId = Guid.NewGuid();
            }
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
        #endregion

        #region IsDirty
        public async Task FinishDirtyAsync(int[] ids)
        {
            // The ids array becomes an IN list in the query, so an empty array loads nothing.
            var entityList = await Context.Set<TEntity>()
                .Where(item => ids.Contains(item.Id))
                .ToListAsync();

            if (entityList.Any())
            {
                foreach (var entity in entityList)
                {
                    // Only the tracked instances change here.
                    entity.IsDirty = false;
                }
            }
        }
        #endregion

        #region Query
        public async Task<List<TEntity>> GetDirtyAsync()
        {
            var source = Source.Where(item => item.IsDirty);

            // Rows with Id 0 or below are left out even when they are dirty.
            var result = await source.Where(item => item.Id > 0).ToListAsync();

            return result;
        }

        public async Task<List<TEntity>> GetEntitiesAsync(int[] ids)
        {
            var result = await Source.Where(item => ids.Contains(item.Id)).ToListAsync();

            return result;
        }

        /// <summary>
        /// Obtiene un elemento del origen
        /// </summary>
        public IQueryable<TEntity> GetEntityAsSource(int id)
        {
            // Returns the query without running it, so callers can add Include or Select first. It
            // yields no rows when the id is missing.
            return Context.Set<TEntity>().Where(item => item.Id == id);
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// dispone todas las instancias de esta clase
        /// </summary>
        public void Dispose()
        {
            // Repeated calls return here, so the context is disposed only once.
            if (_isDisposed)
            {
                return;
            }

            // The null check covers a null context passed to the constructor.
            Context?.Dispose();

            _isDisposed = true;
        }
        #endregion
    }
}
