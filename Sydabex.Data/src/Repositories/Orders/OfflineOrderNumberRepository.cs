/*
 * Reads offline order numbers for one company through the base repository's Source query and picks
 * the lowest stored number.
 */
#region Usings

using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Orders;
using Sydabex.Entities.Orders;
using System.Linq;
using System.Threading.Tasks;

#endregion

namespace Sydabex.Data.Repositories.Orders
{
    internal sealed class OfflineOrderNumberRepository : Persistence.BaseRepository.Repository<OfflineOrderNumber>, IOfflineOrderNumberRepository
    {
        #region Constructors

        public OfflineOrderNumberRepository(DatabaseContext context) : base(context)
        {
        }

        #endregion Constructors

        #region Methods

        public async Task<OfflineOrderNumber> GetOrderNumberAsync(int companyId)
        {
            // Sorting ascending by OrderNumber puts the company's smallest number first.
            // FirstOrDefaultAsync yields null when the company has no rows, so callers must handle
            // null.
            var orderNumber = await Source.Where(item => item.CompanyId == companyId)
                .OrderBy(item => item.OrderNumber)
                .FirstOrDefaultAsync();

            return orderNumber;
        }

        #endregion Methods
    }
}
