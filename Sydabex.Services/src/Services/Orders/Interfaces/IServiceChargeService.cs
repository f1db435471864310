/*
 * Declares awaitable reads for service charges: a list of price views per service order, and an
 * edit view for one charge id. The list reuses the ServiceChargePriceView type of the price
 * service.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Views.ServiceCharges;

namespace Sydabex.Services.Services.Orders.Interfaces
{
    public interface IServiceChargeService
    {
        Task<List<ServiceChargePriceView>> GetServiceChargesAsync(int serviceOrderId);
        Task<ServiceChargeEditView> GetServiceChargeEditViewAsync(int serviceChargeId);
    }
}
