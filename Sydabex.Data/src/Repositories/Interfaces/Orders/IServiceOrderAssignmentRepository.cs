/*
 * Extends the ServiceOrderAssignment repository with a query that returns the
 * ServiceOrderAssignment entities for a service order id.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Orders;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Orders;

public interface IServiceOrderAssignmentRepository : IRepository<ServiceOrderAssignment>
{
    Task<List<ServiceOrderAssignment>> GetAssignmentsAsync(int serviceOrderId);
}
