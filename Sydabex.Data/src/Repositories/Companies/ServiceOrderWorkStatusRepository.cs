/*
 * Reads work status entries with a raw SQL query run through the unit of work, instead of through
 * the Entity Framework Source the other repositories use.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Companies;
using Sydabex.Data.Views.Companies;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Repositories.Companies
{
    internal sealed class ServiceOrderWorkStatusRepository : Repository<ServiceOrderWorkStatus>, IServiceOrderWorkStatusRepository
    {
        #region Member Variables

        private readonly IUnitOfWork _uow;

        #endregion

        public ServiceOrderWorkStatusRepository(IUnitOfWork uow, DatabaseContext context) : base(context) => _uow = uow;

        /// <summary>
        /// The query has no WHERE clause, so every row of ServiceOrderWorkStatus is returned,
        /// carrying only its WorkStatus and CustomWorkStatus columns into each WorkStatusView.
        /// </summary>
        public async Task<List<WorkStatusView>> GetWorkStatusViewsAsync()
        {
            var query = @"SELECT
                        WorkStatus,
                        CustomWorkStatus
                        FROM ServiceOrderWorkStatus";

            var result = await _uow.QueryAsync<WorkStatusView>(query);

            return result;
        }
    }
}
