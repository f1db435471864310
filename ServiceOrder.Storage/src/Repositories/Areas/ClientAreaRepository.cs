/*
 * Looks up the client-area links for one area, limited to a given set of clients, through EF Core
 * over the repository's Source.
 */
using Microsoft.EntityFrameworkCore;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Areas;
using ServiceOrderCommon.Storage.Repositories.Areas.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
namespace ServiceOrder.Storage.Repositories.Areas
{
    public class ClientAreaRepository : BaseOrderRepository<ClientArea>, IClientAreaRepository
    {
        public ClientAreaRepository(OrderDbContext context) : base(context)
        {

        }
        /// <summary>
        /// Both conditions must hold. An empty clientIds array matches nothing, so the result is
        /// then an empty list.
        /// </summary>
        public async Task<List<ClientArea>> GetClientAreasAsync(int areaId, int[] clientIds) =>
            await Source.Where(item => item.AreaId == areaId).Where(item => clientIds.Contains(item.ClientId)).ToListAsync();
    }
}
