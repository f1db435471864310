/*
 * Declares a generic repository contract for entities that can be added locally, with queries for
 * new entities.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Base;
using Sydabex.Database.Interfaces;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Storage.Repositories.Interfaces
{
    /// <summary>
    /// TEntity must derive from BaseEntity, implement ILocallyAdded and have a public parameterless
    /// constructor.
    /// </summary>
    public interface ISyncNewRepository<TEntity> : ISynchronizationRepository<TEntity> where TEntity : BaseEntity, ILocallyAdded, new()
    {
        Task<TEntity[]> GetNewEntitiesAsync();

        /// <summary>
        /// Same as the overload above, but takes a Specification to narrow the result.
        /// </summary>
        Task<TEntity[]> GetNewEntitiesAsync(Specification<TEntity> specification);
    }
}
