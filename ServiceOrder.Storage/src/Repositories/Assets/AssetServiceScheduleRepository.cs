/*
 * Finds the service site that a vendor company uses for an asset. It follows the asset's service
 * schedule to its segments and then to their sites, through one raw SQL query run on the unit of
 * work.
 */
using System.Linq.Expressions;
using System.Threading.Tasks;
using Dapper;
using Microsoft.EntityFrameworkCore;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Storage.Repositories.Assets.Interfaces;

namespace ServiceOrder.Storage.Repositories.Assets
{
    public class AssetServiceScheduleRepository  : BaseOrderRepository<AssetServiceSchedule>, IAssetServiceScheduleRepository
    {
        private readonly ServiceOrderCommon.Storage.Persistence.Uow.IOrderUnitOfWork _uow;
        public AssetServiceScheduleRepository(OrderDbContext context, ServiceOrderCommon.Storage.Persistence.Uow.IOrderUnitOfWork uow) : base(context)
        {
            _uow = uow;
        }

        public async Task<int?> GetScheduleSegmentServiceSiteIdAsync(int assetId, int vendorCompanyId)
        {
            // Parameters are bound from the anonymous object's property names to @AssetId and
            // @CompanyId. Segments flagged IsDeleted or IsInserted are skipped. The nullable
            // result type gives null when nothing matches, and with several matches the order is
            // not fixed because there is no ORDER BY.
            return await _uow.QueryFirstOrDefaultAsync<int?>(@"select s.Id
                from AssetServiceSchedule ass
                join ServiceScheduleSegment sss on sss.ServiceScheduleId=ass.ServiceScheduleId
                join Site s on s.Id=sss.ServiceSiteId
                where 
	                ass.AssetId=@AssetId
	                and s.CompanyId=@CompanyId
	                and sss.IsDeleted=0
	                and sss.IsInserted=0
                ", new {AssetId =  assetId, CompanyId = vendorCompanyId});
        }
    }
}
