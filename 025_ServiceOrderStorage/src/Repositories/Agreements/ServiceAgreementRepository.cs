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
        /// Dapper expands the list into an IN parameter per element, so a null or empty list needs
        /// care.
        /// </summary>
        public async Task<List<int>> GetServiceLevelIdsAsync(List<int?> serviceAgreementIds)
        {
         

            var query = @"SELECT
                sa.ScheduleServiceLevelId
              FROM ServiceAgreement sa where sa.Id in @serviceAgreementIds";

            // Rows are read as int, so a null ScheduleServiceLevelId on a matched agreement fails
            // the mapping rather than being skipped.
            var serviceAgreements = await _uow.QueryAsync<int>(query, new { serviceAgreementIds = serviceAgreementIds });

            return serviceAgreements;

        }

    }
}
