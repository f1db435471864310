/*
 * Declares a single awaitable lookup that turns a service charge price id into its
 * ServiceChargePriceView.
 */
using System.Threading.Tasks;
using Sydabex.Data.Views.ServiceCharges;

namespace Sydabex.Services.Services.Orders.Interfaces
{
    public interface IServiceChargePriceService
    {
        Task<ServiceChargePriceView> GetServiceChargePriceViewAsync(int serviceChargePriceId);
    }
}
