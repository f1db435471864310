/*
 * Binds the shared generic Repository base to ReportingDbContext, so reporting entities with int
 * ids get its behaviour through IReportingRepository.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Persistance.BaseRepository;
using Sydabex.Mobile.Reporting.Storage.Persistance.Context;

namespace Sydabex.Mobile.Reporting.Storage.Repositories.Base
{
    internal class ReportingRepository<TEntity> : Repository<TEntity>, IReportingRepository<TEntity> where TEntity : BaseEntity<int>, new()
    {
        public ReportingRepository(ReportingDbContext context) : base(context)
        {
        }
    }
}
