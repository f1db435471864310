/*
 * Extends the ServiceChargePrice repository with a lookup that projects one service charge price,
 * chosen by id, into a ServiceChargePriceView.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.ServiceCharges;
using Sydabex.Entities.Orders;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Orders;

public interface IServiceChargePriceRepository : IRepository<ServiceChargePrice>
{
    Task<ServiceChargePriceView> GetServiceChargePriceViewAsync(int serviceChargePriceId);
}
