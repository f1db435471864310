using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Sydabex.Core.DependencyInjection;
using Sydabex.Database.Context;
using Sydabex.Core.Entity;

namespace Sydabex.Core.Persistance.Uow
{
    public abstract class UnitOfWorkBase : IUnitOfWorkBase
    {
        protected readonly IDatabaseContext _context;

        /// <summary>
        /// Create a new instance of  the UnitOfWork
        /// </summary>
        /// <param name="context">Database context registerd on databserecontext</param>
        protected UnitOfWorkBase(IDatabaseContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Disposeable Interface for the UnitOfWork
        /// </summary>
        public void Dispose()
        {
            // The null check lets Dispose run even when no context was supplied.
            _context?.Dispose();
        }

        /// <summary>
        /// Save Data to sourec char on memmory or phisic device
        /// </summary>
        /// <returns>Empty task if work does well a exception if not</returns>
        public virtual Task<int> CompleteAsync()
        {
            return _context.SaveChangesAsync();
        }

        /// <summary>
        /// Query a select to  table in generic object T sepcified
        /// </summary>
        /// <typeparam name="T">Represeneted SQL Table</typeparam>
        /// <param name="sql">Qeure neded to mae</param>
        /// <param name="objects">Objects tobe passed to query </param>
        /// <returns>list of entity objects on T </returns>
        public async Task<List<T>> QueryAsync<T>(string sql, params object[] objects)
            where T : class
        {
            // Values in objects fill {0}, {1} placeholders in sql and are sent as parameters.
            var query = await _context.Set<T>().FromSqlRaw(sql, objects).ToListAsync();

            return query;
        }

        public async Task<T> QueryFirstAsync<T>(string sql, params object[] objects)
            where T : class
        {
            // FirstAsync throws InvalidOperationException when the SQL returns no rows; use
            // QueryIdAsync-style FirstOrDefault if empty is expected.
            var query = await _context.Set<T>().FromSqlRaw(sql, objects).FirstAsync();

            return query;
        }

        public async Task<int[]> QueryIdsAsync(string sql, params object[] objects)
        {
            // The SQL must return a column that maps to Id on BaseEntity<int>; other columns are
            // not read.
            var query = await _context.Set<BaseEntity<int>>().FromSqlRaw(sql, objects).ToListAsync();

            return query.Select(item => item.Id).ToArray();
        }

        public async Task<int> QueryIdAsync(string sql, params object[] objects)
        {
            var query = await _context.Set<BaseEntity<int>>().FromSqlRaw(sql, objects).FirstOrDefaultAsync();

            // A missing row yields 0, so callers cannot tell "no match" from a row whose Id is 0.
            return query?.Id??0;
        }

        /// <summary>
        /// Reate a generic repository 
        /// </summary>
        /// <typeparam name="TRepository">type of repository</typeparam>
        /// <returns>Repository instance</returns>
        public TRepository Repository<TRepository>() where TRepository : class
        {
            // The repository comes from the container, not from this unit's _context.
            return DependencyResolver.Resolve<TRepository>();
        }
    }
}
