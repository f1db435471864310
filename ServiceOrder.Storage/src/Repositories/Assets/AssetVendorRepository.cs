/*
 * Works out which of the given assets have no vendor record for one client vendor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Storage.Repositories.Assets.Interfaces;

namespace ServiceOrder.Storage.Repositories.Assets
{
    public class AssetVendorRepository : BaseOrderRepository<AssetVendor>, IAssetVendorRepository
    {
        public AssetVendorRepository(OrderDbContext context) : base(context)
        {
        }

        public async Task<List<int>> GetNotAssignedAssetIdsAsync(IEnumerable<int> assetIds, int clientVendorId)
        {
            // Distinct keeps the in-memory list of assigned ids small when an asset has several
            // records for the client vendor.
            var assignedAssetIds = await Source
                .Where(av => av.ClientVendorId == clientVendorId)
                .Where(av => assetIds.Contains(av.AssetId))
                .Select(av => av.AssetId)
                .Distinct()
                .ToListAsync();
            // The filtering runs in memory and keeps the caller's order and duplicates. For
            // example, input [1, 2, 2, 3] with asset 2 assigned gives [1, 3]. assetIds is
            // enumerated twice, so it must be a sequence that can be read again.
            return assetIds.Where(a => !assignedAssetIds.Contains(a)).ToList();
        }
    }
}
