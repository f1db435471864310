/*
 * Extends the OfflineOrderNumber repository with a lookup of the OfflineOrderNumber entity for a
 * company id.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Orders;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Orders;

public interface IOfflineOrderNumberRepository : IRepository<OfflineOrderNumber>
{
    Task<OfflineOrderNumber> GetOrderNumberAsync(int companyId);
}
