using Microsoft.EntityFrameworkCore;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.Orders.Interfaces;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace ServiceOrder.Storage.Repositories.Orders
{
    public class AssetServiceRecordRepository : BaseOrderRepository<AssetServiceRecord>, IAssetServiceRecordRepository
    {
        private readonly IOrderUnitOfWork _uow;

        public AssetServiceRecordRepository(OrderDbContext context, IOrderUnitOfWork uow) : base(context)
        {
            _uow = uow;
        }

        public Task<List<AssetServiceRecord>> GetLastByAssetIdsAsync(List<int> assetIds)
        {

            // Each group is sorted newest (highest Id) first, so FirstOrDefault in each group
            // picks the latest record per asset. Assets with no records are absent from the
            // result, and a null or empty list yields no rows.
            return (from item in Source
                    where assetIds.Contains(item.AssetId)
                    group item by item.AssetId into group_result
                    select group_result.OrderByDescending(record => record.Id).FirstOrDefault()
                           ).ToListAsync();


        }
    }
}
