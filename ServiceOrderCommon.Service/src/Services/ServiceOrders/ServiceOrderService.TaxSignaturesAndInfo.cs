/*
 * Handles tax settings, order-number booking, signatures and a few read lookups for a service
 * order, working through the shared unit of work `_uow`, the request context `_orderContext` and
 * `_mediator`. The write methods load the order by id and return quietly when it is missing.
 * Otherwise they change the entity and persist it through UpdateServiceOrderAsync. The tax update
 * also calls the price and tax recalculation and then publishes an event whose text reads
 * TaxAmount after that call, so the message must be built last. The signature reads fall back to
 * the current employee's stored signature when the order holds none.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Exceptions;
using Sydabex.Core.Lib.Models.OrderItems;
using Sydabex.Core.Lib.Models.ServiceTasks;
using Sydabex.Core.Shared.Models.Assets;
using ServiceOrderCommon.Service.Communications.Events.Order;
using ServiceOrderCommon.Service.Context.Interfaces;
using ServiceOrderCommon.Service.Extensions;
using ServiceOrderCommon.Service.Models;
using ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.Agreements.Views;
using ServiceOrderCommon.Storage.Repositories.Assets.Views;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem;
using ServiceOrderCommon.Storage.Repositories.Schedules.Views;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using ServiceOrderCommon.Domain.Models.Orders;
using Sydabex.Core.Lib.Extensions;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Views;
using ServiceOrderCommon.Storage.Repositories.Settings;
using MediatR;
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Domain.Models.Services;
using ServiceOrderCommon.Domain.Views;
using ServiceOrderCommon.Resources;
using Sydabex.Core.Shared.Utils;
using ServiceOrderCommon.Domain.Views.ServiceOrderItem;

namespace ServiceOrderCommon.Service.Services.ServiceOrders
{
    public sealed partial class ServiceOrderService : IServiceOrderService
    {
        #region Método(s)



        /// <summary>
        /// Applies a tax change only when descriptor.TaxInfoChanged reports a difference from the
        /// stored order; a missing order or unchanged info returns without saving, recalculating or
        /// publishing anything.
        /// </summary>
        public async Task UpdateTaxInfoAsync(UpdateTaxDescriptor descriptor)
        {
            var serviceOrder = await _uow.ServiceOrderRepository.FindAsync(descriptor.ServiceOrderId);

            if (serviceOrder is null)
            {
                return;
            }

            var taxInfoChanged = descriptor.TaxInfoChanged(serviceOrder);

            if (!taxInfoChanged)
            {
                return;
            }

            // An exempt order has both its tax amount and its rate cleared. A non-exempt order
            // gets the descriptor rate, but its TaxAmount is not set here, so the amount shown in
            // the event depends on the recalculation step below.
            if (descriptor.IsTaxExempt)
            {
                serviceOrder.TaxAmount = null;
                serviceOrder.EffectiveTaxRate = null;
            }
            else
            {
                serviceOrder.EffectiveTaxRate = descriptor.TaxRate;
            }

            serviceOrder.IsTaxExempt = descriptor.IsTaxExempt;
            serviceOrder.TaxOnPreDiscountPrice = descriptor.SalesTaxOnPreDiscountPrice;


            // Saving comes before the recalculation, which is given only the order id rather than
            // the entity.
            await UpdateServiceOrderAsync(serviceOrder);

            await RecalculateOrderPricesAndTaxesAsync(serviceOrder.Id);

            // For example, a non-exempt order with TaxAmount 12.5 yields the "taxes total" message
            // with 12.5 in the current culture's currency format ("c"); a null TaxAmount is shown
            // as zero through GetValueOrDefault.
            string taxInfo = descriptor.IsTaxExempt
                ? Message.CompanyManager_ServiceOrder_CustomerTaxExcempt
                : string.Format(Message.CompanyManager_ServiceOrder_TaxesTotalIsSetTo, serviceOrder.TaxAmount.GetValueOrDefault().ToString("c"));

            await _mediator.Publish(new OrderTaxInfoUpdatedEvent(serviceOrder.Id, taxInfo));
        }

        /// <summary>
        /// Books the order number of the service order vendor company.
        /// </summary>
        /// <param name="vendorCompanyId">Vendor company</param>
        /// <returns>Service order</returns>
        /// <exception cref="BusinessException">The service provider, vendor, no longer exists.</exception>
        public async Task<int> BookNextOrderNumberAsync(int vendorCompanyId)
        {
            // The repository returns null when no number could be booked for this vendor id, and
            // that case is reported as a missing service provider.
            var nextOrder = await _uow.ServiceProviderRepository.BookNextOrderNumberAsync(vendorCompanyId);

            if (!nextOrder.HasValue)
            {
                throw new BusinessException(string.Format(Message.ServiceOrder_ServiceProviderNotExists, vendorCompanyId));
            }

            return nextOrder.Value;
        }

        /// <summary>
        /// Updates the client signature of the service order.
        /// </summary>
        /// <param name="serviceOrderId">Service order</param>
        /// <param name="signature">Signature</param>
        public async Task UpdateClientSignatureAsync(int serviceOrderId, byte[] signature)
        {
            var serviceOrder = await _uow.ServiceOrderRepository.FindAsync(serviceOrderId);

            if (serviceOrder is null)
            {
                return;
            }

            // The signature bytes are stored with the client's local time taken from the request
            // context rather than server time.
            serviceOrder.UpdateClientSignature(signature, _orderContext.ClientLocalTime);

            await UpdateServiceOrderAsync(serviceOrder);
        }

        /// <summary>
        /// Updates the vendor signature of the service order.
        /// </summary>
        /// <param name="serviceOrderId">Service order</param>
        /// <param name="signature">Signature</param>
        public async Task UpdateVendorSignatureAsync(int serviceOrderId, byte[] signature)
        {
            var serviceOrder = await _uow.ServiceOrderRepository.FindAsync(serviceOrderId);

            if (serviceOrder is null)
            {
                return;
            }

            // Verificamos se esse usuário é da companhia da ordem e então salvamos a assinatura no funcionário
            if (await _uow.ServiceOrderRepository.IsOrderVendorCompanyAsync(serviceOrderId, _orderContext.Company.Id))
            {   
                // This runs only when the current user's company is the order's vendor, and it
                // copies the signature onto that employee. The FindAsync result is used without a
                // null check, so the current employee must exist.
                var employee = await _uow.EmployeeRepository.FindAsync(_orderContext.Employee.Id);
                employee.VendorSignature = signature;
            }

            // The order receives the vendor signature whether or not the employee copy above was
            // made.
            serviceOrder.UpdateVendorSignature(signature, _orderContext.ClientLocalTime);

            await UpdateServiceOrderAsync(serviceOrder);
        }

        /// <summary>
        /// Gets the info about the service order to sign as a client.
        /// </summary>
        /// <param name="serviceOrderId">Service order</param>
        /// <returns>Service order info</returns>
        public async Task<OrderSignatureView> GetOrderClientSignatureViewAsync(int serviceOrderId)
        {
            OrderSignatureView signatureView = await _uow.ServiceOrderRepository.GetOrderClientSignatureViewAsync(serviceOrderId);

            // When the order has no client signature yet, null or zero-length, the view carries
            // the current employee's stored client signature instead. Nothing is written back to
            // the order here.
            if(signatureView.Signature is null || signatureView.Signature.Length <= 0)
            {
                signatureView.Signature = await _uow.EmployeeRepository.GetClientSignatureAsync(_orderContext.Employee.Id);
            }

            return signatureView;
        }

        /// <summary>
        /// Gets the info about the service order to sign as a vendor.
        /// </summary>
        /// <param name="serviceOrderId">Service order</param>
        /// <returns>Service order info</returns>
        public async Task<OrderSignatureView> GetOrderVendorSignatureViewAsync(int serviceOrderId)
        {
            OrderSignatureView signatureView = await _uow.ServiceOrderRepository.GetOrderVendorSignatureViewAsync(serviceOrderId);

            // Same fallback as the client view, using the employee's vendor signature, which
            // UpdateVendorSignatureAsync stores for users of the order's vendor company.
            if (signatureView.Signature is null || signatureView.Signature.Length <= 0)
            {
                signatureView.Signature = await _uow.EmployeeRepository.GetVendorSignatureAsync(_orderContext.Employee.Id);
            }

            return signatureView;
        }

        /// <summary>
        /// Direct pass-through to the repository with no existence check, so a missing order is
        /// handled however the repository handles it.
        /// </summary>
        public Task<int> GetCurrencyIdAsync(int serviceOrderId)
            => _uow.ServiceOrderRepository.GetCurrencyIdAsync(serviceOrderId);


        /// <summary>
        /// Gets the order status info.
        /// </summary>
        /// <param name="serviceOrderId">Service order</param>
        /// <returns>Order status info</returns>
        public Task<OrderStatusInfoView> GetOrderStatusInfoViewAsync(int serviceOrderId)
            => _uow.ServiceOrderRepository.GetOrderStatusInfoViewAsync(serviceOrderId, _orderContext.Company.Id);

        #endregion
    }
}
