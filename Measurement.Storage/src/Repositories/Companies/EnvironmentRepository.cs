/*
 * Finds the environment id to use for a measurement or a service order item, running raw SQL
 * through the unit of work. For a measurement it prefers the environment of the asset behind the
 * measurement's tool. If that is not usable, it falls back to an environment at the service
 * order's vendor site. Each lookup returns 0 when nothing fits.
 */
using System.Threading.Tasks;
using Measurement.Storage.Repositories.Base;
using Measurement.Storage.Persistence.Context;
using MeasurementCommon.Storage.Repositories.Companies.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using Sydabex.Data.Views.Measurements;
using Dapper;

namespace Measurement.Storage.Repositories.Companies
{
    public class EnvironmentRepository : BaseMeasurementRepository<MeasurementCommon.Domain.Models.Environment>, IEnvironmentRepository
    {
        private readonly IMeasurementUnitOfWork _uow;

        public EnvironmentRepository(MeasurementDbContext context, IMeasurementUnitOfWork uow) : base(context)
        {
            _uow = uow;
        }

        public async Task<int> GetEnvironmentIdByMeasurementAsync(int measurementId)
        {
            // The left joins keep the row even when the measurement has no tool, asset or
            // environment, so VendorSiteId can still be read for the fallback query.
            var environment = await this._uow.QueryFirstAsync<EnvironmentView>(@"
select
    so.VendorSiteId,
    a.EnvironmentId,
    ef.Id as EnvironmentFactorId
from Measurement m
join ServiceOrderItem soi on soi.Id=m.ServiceOrderItemId
join ServiceOrder so on so.Id=soi.ServiceOrderId
left join MeasurementTool mt on mt.Id=m.MeasurementToolId
left join Tool t on t.Id=mt.ToolId
left join Asset a on a.Id=t.AssetId
left join Environment env on env.Id=a.EnvironmentId
left join EnvironmentFactor ef on ef.EnvironmentId=env.Id
where m.Id = @MeasurementId
limit 1", new { MeasurementId = measurementId });
            if (environment == null) { return 0; }
            // The asset's environment is used only if it has at least one environment factor;
            // otherwise EnvironmentFactorId is null and the site-based lookup runs instead.
            if (environment.EnvironmentId.HasValue && environment.EnvironmentFactorId.HasValue)
            {
                return environment.EnvironmentId.Value;
            }
            return await this._uow.QueryFirstOrDefaultAsync<int>(@"
select env.Id
from Environment env
join EnvironmentFactor ef on ef.EnvironmentId=env.Id
where 
env.SiteId = @VendorSiteId
limit 1", new { environment.VendorSiteId });
        }

        public async Task<int> GetEnvironmentIdByServiceOrderItemAsync(int serviceOrderItemId)
        {
            return await this._uow.QueryFirstOrDefaultAsync<int>(@"
select env.Id
from Environment env
join EnvironmentFactor ef on ef.EnvironmentId=env.Id
join ServiceOrder so on so.Id=soi.ServiceOrderId
join ServiceOrderItem soi on soi.Id = @ServiceOrderItemId
where
env.SiteId = so.VendorSiteId
limit 1", new { ServiceOrderItemId = serviceOrderItemId });
        }
    }
}
