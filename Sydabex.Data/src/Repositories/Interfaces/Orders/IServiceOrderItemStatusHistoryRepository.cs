using Sydabex.Core.Lib.Specifications;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Orders.Items;
using Sydabex.Core.Shared.Models.ServiceOrderItemStatus;
using Sydabex.Entities.Orders;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Orders;

/// <summary>
/// Extends the ServiceOrderItemStatusHistory repository with a list of history views for one item.
/// It also adds two queries driven by a Specification over the history entity: one returns a single
/// status name and the other a list of LastAddedToHistoryServiceOrderItemStatusView items.
/// </summary>
public interface IServiceOrderItemStatusHistoryRepository : IRepository<ServiceOrderItemStatusHistory>
{
    Task<List<ServiceOrderItemStatusHistoryView>> GetServiceOrderItemStatusHistoryViewsAsync(int serviceOrderItemId);
    /// <summary>
    /// The caller builds the Specification; the two Specification-driven methods accept the same
    /// argument type and differ only in result shape.
    /// </summary>
    Task<string> GetLastAddedServiceOrderItemStatusNameAsync(Specification<ServiceOrderItemStatusHistory> specification);
    Task<List<LastAddedToHistoryServiceOrderItemStatusView>> GetLastAddedToHistoryServiceOrderItemStatusViewsAsync(Specification<ServiceOrderItemStatusHistory> specification);
}
