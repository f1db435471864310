/*
 * Reads the service level ids used by the items of a set of agreements, through raw SQL run by the
 * unit of work's QueryAsync.
 */
using Dapper;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.Agreements.Interfaces;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Agreements;
using ServiceOrder.Storage.Persistence.Contexts;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using ServiceOrderCommon.Storage.Repositories.Assets.Views;

namespace ServiceOrder.Storage.Repositories.Agreements
{
    public class ServiceAgreementRepository : BaseOrderRepository<ServiceAgreement>, IServiceAgreementRepository
    {
        private readonly IOrderUnitOfWork _uow;

        public ServiceAgreementRepository(OrderDbContext context, IOrderUnitOfWork uow) : base(context)
        {
            _uow = uow;
        }

        /// <summary>
        /// Null entries are dropped before the ids are passed, and Dapper expands the array into
        /// the IN list. The query has no DISTINCT, so a level shared by several items appears once
        /// per item.
        /// </summary>
        public async Task<List<int>> GetServiceLevelIdsAsync(List<int?> serviceAgreementIds)
        {
         

            var query = @"SELECT
                sai.ServiceLevelId
              FROM ServiceAgreementItem sai where sai.ServiceAgreementId in @serviceAgreementIds and sai.ServiceLevelId is not null";

            // The agreement's levels are those of its items; items without a level are skipped.
            var serviceAgreements = await _uow.QueryAsync<int>(query, new { serviceAgreementIds = serviceAgreementIds.Where(id => id.HasValue).Select(id => id.Value).ToArray() });

            return serviceAgreements;

        }

    }
}
