/*
 * Lists the assignment rows stored for one service order, using the Entity Framework set exposed
 * by the base repository.
 */
#region Usings

using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Orders;
using Sydabex.Entities.Orders;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

#endregion

namespace Sydabex.Data.Repositories.Orders
{
    internal sealed class ServiceOrderAssignmentRepository : Persistence.BaseRepository.Repository<ServiceOrderAssignment>, IServiceOrderAssignmentRepository
    {
        #region Constructors

        public ServiceOrderAssignmentRepository(DatabaseContext context) : base(context)
        {
        }

        #endregion Constructors

        #region Methods

        public async Task<List<ServiceOrderAssignment>> GetAssignmentsAsync(int serviceOrderId)
        {
            // Returns every matching row in one list. An order with no assignments gives an empty
            // list, not null.
            var items = await Source.Where(item => item.ServiceOrderId == serviceOrderId)
                .ToListAsync();

            return items;
        }

        #endregion Methods
    }
}
