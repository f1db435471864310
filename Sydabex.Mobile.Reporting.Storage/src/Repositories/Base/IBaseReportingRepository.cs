/*
 * Defines the generic repository shape for reporting entities with an int BaseEntity key: a
 * queryable Source, lookup by one id or an id array, and single or bulk add and remove.
 */
using Sydabex.Core.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Reporting.Storage.Repositories.Base
{
    public interface IBaseReportingRepository<TEntity> where TEntity : BaseEntity<int>
    {
        IQueryable<TEntity> Source { get; }

        Task<TEntity> FindAsync(int id);

        void Add(TEntity entity);
        void AddRange(IEnumerable<TEntity> entities);

        void Remove(TEntity entity);
        void RemoveRange(IEnumerable<TEntity> entities);

        Task<List<TEntity>> GetEntitiesAsync(int[] ids);

        IQueryable<TEntity> GetEntityAsSource(int id);
    }
}
