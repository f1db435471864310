/*
 * Generic EF Core data access for measurement entities, built on one MeasurementDbContext whose
 * Set<TEntity>() backs every query and change. Add methods give each entity a fresh Guid before
 * tracking it. Remove calls and FinishDirtyAsync only change tracked state, so nothing is written
 * until the caller saves the context. GetDirtyAsync and FinishDirtyAsync form a cycle: first list
 * flagged rows, then clear their flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Measurement.Storage.Persistence.Context;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models;

namespace Measurement.Storage.Repositories.Base;

public class BaseMeasurementRepository<TEntity> : IDisposable, IBaseMeasurementRepository<TEntity> where TEntity : BaseMeasurementCommonEntity<int>, new()
{
    private bool _isDisposed;
    public readonly MeasurementDbContext Context;
    public IQueryable<TEntity> Source => Context.Set<TEntity>();

    public BaseMeasurementRepository(MeasurementDbContext context)
    {
        Context = context;
    }


    public async Task<TEntity> FindAsync(int id)
    {
        return await Source.FirstOrDefaultAsync(item => item.Id == id);
    }


    public void Add(TEntity entity)
    {
        // Any UniqueId the caller already set is overwritten.
        entity.UniqueId = Guid.NewGuid();
        Context.Set<TEntity>().Add(entity);
    }
    
    public void AddRange(IEnumerable<TEntity> entities)
    {
        // The sequence is enumerated twice, here and by AddRange, so it must yield the same
        // objects both times.
        foreach (var item in entities)
        {
            item.UniqueId = Guid.NewGuid();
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
    
    public async Task FinishDirtyAsync(int[] ids)
    {
        // An empty ids array matches no rows, so nothing changes.
        var items = await Context.Set<TEntity>().Where(item => ids.Contains(item.Id)).ToListAsync();
        if (items.Any())
        {
            foreach (var item in items)
            {
                item.IsDirty = false;
            }   
        }

    }


    public async Task<List<TEntity>> GetDirtyAsync()
    {
        // Rows with zero or negative Id are left out even when flagged.
        return await Source.Where(item => item.IsDirty).Where(item => item.Id > 0).ToListAsync();
    }

    public async Task<List<TEntity>> GetEntitiesAsync(int[] ids)
    {
        return await Source.Where(item => ids.Contains(item.Id)).ToListAsync();
    }
    
    /// <summary>
    /// The query is not run here, so callers can add more operators before running it.
    /// </summary>
    public IQueryable<TEntity> GetEntityAsSource(int id)
    {
        return Context.Set<TEntity>().Where(item => item.Id == id);
    }

    public void Dispose()
    {
        // Repeated calls do nothing, so the context is disposed only once.
        if (_isDisposed)
        {
            return;
        }

        Context?.Dispose();
        _isDisposed = true;
    }
}
