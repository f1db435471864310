/*
 * Looks up an area's id by its name, counting only areas whose classification belongs to the given
 * company. The filtering runs in the database, and the result is 0 when no area matches.
 */
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Microsoft.EntityFrameworkCore;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using ServiceOrderCommon.Domain.Models.Areas;
using ServiceOrderCommon.Storage.Repositories.Areas.Interfaces;

namespace ServiceOrder.Storage.Repositories.Areas
{
    public class AreaRepository : BaseOrderRepository<Area>, IAreaRepository
    {
        public AreaRepository(OrderDbContext context) : base(context)
        {
        }

        /// <summary>
        /// If several areas in the company share the name, the id of whichever row the database
        /// returns first is used, since no ordering is applied.
        /// </summary>
        public Task<int> GetAreaIdAsync(string areaName, int companyId) =>
            Source
                .Where(item => item.AreaName == areaName)
                .Where(item => item.Classification.CompanyId == companyId)
                .Select(item => item.Id)
                .FirstOrDefaultAsync();
    }
}
