/*
 * Generic order repository for areas, plus one lookup that turns an area name within a company
 * into its area id.
 */
using System.Threading.Tasks;

using ServiceOrderCommon.Domain.Models.Areas;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;

namespace ServiceOrderCommon.Storage.Repositories.Areas.Interfaces
{
  public interface IAreaRepository : IBaseOrderRepository<Area>
  {
    Task<int> GetAreaIdAsync(string areaName, int companyId);
  }
}
