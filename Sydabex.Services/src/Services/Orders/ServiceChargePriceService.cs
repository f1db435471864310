/*
 * Returns the price view for one service-charge price by passing its id straight to the injected
 * repository. The service adds no checks or shaping of its own, so the repository's result reaches
 * the caller unchanged.
 */
using System.Threading.Tasks;

using Sydabex.Data.Repositories.Interfaces.Orders;
using Sydabex.Data.Views.ServiceCharges;

using Sydabex.Services.Services.Orders.Interfaces;

namespace Sydabex.Services.Services.Orders
{
    internal sealed class ServiceChargePriceService : IServiceChargePriceService
    {
        private readonly IServiceChargePriceRepository _serviceChargePriceRepository;

        public ServiceChargePriceService(IServiceChargePriceRepository serviceChargePriceRepository)
        {
            _serviceChargePriceRepository = serviceChargePriceRepository;
        }

        public async Task<ServiceChargePriceView> GetServiceChargePriceViewAsync(int serviceChargePriceId)
        {
            return await _serviceChargePriceRepository.GetServiceChargePriceViewAsync(serviceChargePriceId);
        }
    }
}
