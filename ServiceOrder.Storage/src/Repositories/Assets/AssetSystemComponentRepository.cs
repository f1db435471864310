/*
 * Reports which of the given ids belong to assets acting as systems, judged by having at least one
 * component row.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Storage.Repositories.Assets.Interfaces;

namespace ServiceOrder.Storage.Repositories.Assets
{
    public class AssetSystemComponentRepository : BaseOrderRepository<AssetSystemComponent>,
        IAssetSystemComponentRepository
    {
        public AssetSystemComponentRepository(OrderDbContext context) : base(context)
        {
        }

        /// <summary>
        /// One id is returned per matching component row, so a system with three components appears
        /// three times. Ids with no components are absent.
        /// </summary>
        public Task<List<int>> GetAssetSystemIdsAsync(List<int> assetIds) => Source
            .Where(item => assetIds.Contains(item.AssetSystemId))
            .Select(item => item.AssetSystemId)
            .ToListAsync();
    }
}
