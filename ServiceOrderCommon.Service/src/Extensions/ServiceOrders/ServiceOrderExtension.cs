/*
 * Builds a pricing filter from an order status view, and copies contract data onto a ServiceOrder
 * or clears it. UpdateContractInfo applies a contract only when it belongs to the order's vendor
 * and otherwise falls back to ClearContractInfo. Note that it changes the contract as well as the
 * order.
 */
using System;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Core.Shared.Filters.Client;
using ServiceOrderCommon.Domain.Models.Clients;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;

namespace ServiceOrderCommon.Service.Extensions.ServiceOrders
{
    public static class ServiceOrderExtension
    {
        /// <summary>
        /// Today is cut down to its date, so the time of day never changes the filter.
        /// </summary>
        public static ClientServicePricingFilter ToServicePricingFilter(this ServiceOrderStatusView view, DateTime today) => new()
        {
            ProviderCompanyId = view.VendorCompanyId,
            VendorSiteId = view.VendorSiteId,
            CurrencyId = view.CurrencyId,
            ClientVendorId = view.ClientVendorId,
            Today = today.Date,
        };
        

        public static void UpdateContractInfo(
            this ServiceOrder serviceOrder,
            ServiceContract serviceContract,
            string poNumber = null)
        {
            // A contract counts as the order's only when its ClientId equals the order's VendorId.
            // A missing or foreign contract clears the order instead.
            if (serviceContract is null || serviceContract.ClientId != serviceOrder.VendorId)
            {
                ClearContractInfo(serviceOrder, poNumber);

                return;
            }

            serviceOrder.ServiceContractId = serviceContract.Id;
            serviceOrder.ServiceContract = serviceContract;
            serviceOrder.PaymentOption = serviceContract.PaymentOption;
            serviceOrder.PaymentNotes = serviceContract.ElectronicCheck;

            // Shipping changes only for local-pickup orders. If both sides are local pickup, the
            // option becomes InPerson. If only the order is, an InPerson option becomes
            // ThirdParty. Orders that are not local pickup keep their option.
            switch ((serviceOrder.IsLocalPickup, serviceContract.IsLocalPickup))
            {
                case (true, true):
                    serviceOrder.SetShippingOption(OrderShippingOption.InPerson);

                    break;

                case (true, false) when serviceOrder.ShippingOption == OrderShippingOption.InPerson:
                    serviceOrder.SetShippingOption(OrderShippingOption.ThirdParty);

                    break;
            }

            serviceOrder.CreditCardCode = serviceContract.CreditCardCVV;
            serviceOrder.CreditCardName = serviceContract.CreditCardName;
            serviceOrder.CreditCardExpiration = serviceContract.CreditCardExpiration;
            serviceOrder.CreditCardNumber = serviceContract.CreditCardNumber;
            
            serviceOrder.PaymentTransactionId = serviceContract.PaymentTransactionId;
            serviceOrder.PaymentMethod = serviceContract.PaymentMethod;

            // A blank carrier account leaves the order's existing ReturnAccount in place.
            if (serviceContract.CarrierAccount.IsNotNullOrWhiteSpace())
                serviceOrder.ReturnAccount = serviceContract.CarrierAccount;
            
            // The transaction id stays on the order only; the contract's copy is set to null after
            // it has been read.
            serviceContract.PaymentTransactionId = null;

            serviceOrder.IsTaxExempt = serviceContract.ServiceTaxation.IsTaxExempt();
            
            // A passed poNumber wins, even an empty string; only null falls back to the contract's
            // PO number.
            serviceOrder.PONumber = poNumber ?? serviceContract.PONumber;
        }
        
        /// <summary>
        /// Payment option, notes, method, transaction id, return account and shipping option are
        /// not reset here. PONumber takes the passed value, which is null by default.
        /// </summary>
        public static void ClearContractInfo(this ServiceOrder serviceOrder, string poNumber = null)
        {
            serviceOrder.ServiceContractId = default;
            serviceOrder.ServiceContract = null;
            serviceOrder.PaymentDueOn = null;
            serviceOrder.PaymentDueOnUtc = null;
            serviceOrder.IsTaxExempt = false;
            serviceOrder.PONumber = poNumber;
            serviceOrder.SecondaryPo = null;
            serviceOrder.CreditCardCode = null;
            serviceOrder.CreditCardExpiration = null;
            serviceOrder.CreditCardName = null;
            serviceOrder.CreditCardNumber = null;
        }
        
    }
}
