/*
 * Looks up service charges for an order, either as the list priced for that order or as an edit
 * view for a single charge. The list is built in three steps. First, the order's status view is
 * turned into a pricing filter at the client's local time. Next, that filter selects the client's
 * and the company's currently applicable pricing ids. Finally, both ids go with the current
 * company id to the charge repository. It reads from two units of work, one for Sydabex data and
 * one from the shared order storage.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Sydabex.Core.Interfaces;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Orders;
using Sydabex.Data.Views.ServiceCharges;
using Sydabex.Services.Services.Orders.Interfaces;

using ServiceOrderCommon.Service.Extensions.ServiceOrders;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;

namespace Sydabex.Services.Services.Orders
{
    internal sealed class ServiceChargeService : IServiceChargeService
    {
        private readonly ISydabexContext _sydabexContext;
        private readonly IUnitOfWork _uow;
        private readonly IOrderUnitOfWork _orderUnitOfWork;

        public ServiceChargeService(ISydabexContext sydabexContext, IUnitOfWork uow, IOrderUnitOfWork orderUnitOfWork)
        {
            _sydabexContext = sydabexContext;
            _uow = uow;
            _orderUnitOfWork = orderUnitOfWork;
        }

        public async Task<List<ServiceChargePriceView>> GetServiceChargesAsync(int serviceOrderId)
        {
            // The order service is fetched from the dependency resolver at call time instead of
            // through the constructor.
            ServiceOrderStatusView orderView =
                await Core.DependencyInjection.DependencyResolver.Resolve<IServiceOrderService>().GetServiceOrderStatusViewAsync(serviceOrderId);
            
            var pricingFilter = orderView.ToServicePricingFilter(_sydabexContext.ClientLocalTime);

            // Either pricing id is nullable, and both are passed to the charge repository as they
            // are.
            int? clientServicePricingId = await _orderUnitOfWork.ServicePricingRepository.GetClientActualServicePricingIdAsync(pricingFilter);
            int? companyServicePricingId =
                await _orderUnitOfWork.ServicePricingRepository.GetCompanyActualServicePricingIdAsync(pricingFilter);

            return await _uow.ServiceChargeRepository.GetServiceChargePriceViewsAsync(clientServicePricingId, companyServicePricingId, _sydabexContext.CompanyId);
        }

        public async Task<ServiceChargeEditView> GetServiceChargeEditViewAsync(int serviceChargeId)
        {
            return await _uow.ServiceChargeRepository.GetServiceChargeEditViewAsync(serviceChargeId);
        }
    }
}
