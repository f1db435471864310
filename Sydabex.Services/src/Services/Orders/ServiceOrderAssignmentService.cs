/*
 * Copies or clears the assignments attached to a service order. Copying loads the source order's
 * assignments and clones each one. Each clone is re-targeted to the destination order and staged
 * as a new row, and everything is saved in one CompleteAsync. Clearing loads and removes every
 * assignment of the order, then saves.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Sydabex.Core.Lib.Extensions;

using Sydabex.Data.Persistence.Uow;

using Sydabex.Entities.Orders;

using Sydabex.Services.Services.Orders.Interfaces;

namespace Sydabex.Services.Services.Orders
{
    public class ServiceOrderAssignmentService : IServiceOrderAssignmentService
    {
        private readonly IUnitOfWork _uow;

        public ServiceOrderAssignmentService(IUnitOfWork uow)
        {
            _uow = uow;
        }

        public async Task CopyAssignmentsToOtherOrderAsync(int sourceServiceOrderId, int destinationServiceOrderId)
        {
            foreach (ServiceOrderAssignment assignment in (await GetAssignmentsAsync(sourceServiceOrderId))
                                                    .Select(sourceAssignment => sourceAssignment.CloneProperties(true)))
            {
                // Resetting Id to 0 makes each clone a new record instead of pointing at the
                // source row. An empty source still reaches CompleteAsync with nothing staged.
                assignment.Id = 0;
                assignment.ServiceOrderId = destinationServiceOrderId;

                _uow.ServiceOrderAssignmentRepository.Add(assignment, false);
            }

            await _uow.CompleteAsync();
        }

        public async Task ClearOrderAssignmentAsync(int serviceOrderId)
        {
            List<ServiceOrderAssignment> assignments = await _uow.ServiceOrderAssignmentRepository.GetAssignmentsAsync(serviceOrderId);

            _uow.ServiceOrderAssignmentRepository.RemoveRange(assignments);

            await _uow.CompleteAsync();
        }

        private async Task<List<ServiceOrderAssignment>> GetAssignmentsAsync(int serviceOrderId)
        {
            return await _uow.ServiceOrderAssignmentRepository.GetAssignmentsAsync(serviceOrderId);
        }
    }
}
