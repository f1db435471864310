using Sydabex.Core.Lib.Specifications;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Orders;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Orders;

/// <summary>
/// Extends the ServiceOrderItemStatus repository with an existence check for a company id and a
/// status name lookup driven by a Specification over the status entity.
/// </summary>
public interface IServiceOrderItemStatusRepository : IRepository<ServiceOrderItemStatus>
{
    /// <summary>
    /// Returns a bool rather than a count or list.
    /// </summary>
    Task<bool> AnyOrderItemStatusExistAsync(int companyId);
    Task<string> GetServiceOrderItemStatusNameAsync(Specification<ServiceOrderItemStatus> specification);
}
