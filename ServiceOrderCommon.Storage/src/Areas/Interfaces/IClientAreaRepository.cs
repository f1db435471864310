/*
 * Generic order repository for client areas, plus one query for the client areas of a single area,
 * limited to a set of client ids.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using ServiceOrderCommon.Domain.Models.Areas;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;

namespace ServiceOrderCommon.Storage.Repositories.Areas.Interfaces
{
  public interface IClientAreaRepository : IBaseOrderRepository<ClientArea>
  {
    Task<List<ClientArea>> GetClientAreasAsync(int areaId, int[] clientIds);
  }
}
