/*
 * Extends the ServiceOrderItemField repository with two queries. One returns field entities for an
 * array of task ids; the other maps one task id to an item id.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Orders;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Orders;

public interface IServiceOrderItemFieldRepository : IRepository<ServiceOrderItemField>
{
    Task<List<ServiceOrderItemField>> GetServiceOrderItemFieldsByTasksAsync(int[] serviceOrderItemTaskIds);
    /// <summary>
    /// Written with the fully qualified System.Threading.Tasks.Task, which is the same type as the
    /// Task on the line above. Returns a plain int, not a nullable one.
    /// </summary>
    System.Threading.Tasks.Task<int> GetServiceOrderItemIdAsync(int serviceOrderItemTaskId);
}
