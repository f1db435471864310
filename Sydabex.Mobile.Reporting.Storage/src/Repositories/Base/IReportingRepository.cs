using Sydabex.Core.Entity;
using Sydabex.Core.Persistance.BaseRepository;

namespace Sydabex.Mobile.Reporting.Storage.Repositories.Base
{
    /// <summary>
    /// The generic repository contract under the reporting name; it adds no members.
    /// </summary>
    public interface IReportingRepository<TEntity> : IRepository<TEntity> where TEntity : BaseEntity<int>
    {
    }
}
