/*
 * Finds or creates the client-vendor record that links a client company to the logged-in vendor
 * company. Each new record gets copies of addresses, the vendor's currency and the next client
 * account number. GetOrCreateInternalVendorAsync looks up the pair with the same company on both
 * sides and falls back to AssignClientAsync. AssignClientAsync gathers the vendor's currency and
 * addresses and hands them to CreateClientVendorAsync, which adds the addresses and the record to
 * the unit of work and saves once. The vendor side of a created record is always taken from the
 * order context's company.
 */
using System.Threading.Tasks;
using ServiceOrderCommon.Domain.Models.Clients;
using ServiceOrderCommon.Domain.Models.Companies;
using ServiceOrderCommon.Service.Context.Interfaces;
using ServiceOrderCommon.Service.Services.Clients.Interfaces;
using ServiceOrderCommon.Domain.Models.Services;
using ServiceOrderCommon.Service.Services.Services.Interfaces;
using ServiceOrderCommon.Storage.Persistence.Uow;

namespace ServiceOrderCommon.Service.Services.Clients
{
    public class ClientVendorService : IClientVendorService
    {
        private readonly IOrderUnitOfWork _uow;
        private readonly IOrderContext _orderContext;
        private readonly IServiceProviderService _serviceProviderService;

        public ClientVendorService(IOrderUnitOfWork uow, IOrderContext orderContext, IServiceProviderService serviceProviderService)
        {
            _uow = uow;
            _orderContext = orderContext;
            _serviceProviderService = serviceProviderService;
        }

        /// <summary>
        /// Gets the client-vendor record representing a company's own service work (ClientCompanyId == VendorCompanyId),
        /// creating it if missing.
        /// </summary>
        /// <param name="companyId">Defaults to logged-in company id when null.</param>
        public async Task<ClientVendor> GetOrCreateInternalVendorAsync(int? companyId = null)
        {
            // A null argument is replaced by the logged-in company's id, so the lookup below uses
            // the same id for both client and vendor.
            companyId ??= _orderContext.Company.Id;

            var existing = await _uow.ClientVendorRepository
                .GetClientVendorAsync(companyId.Value, companyId.Value);

            if (existing != null) return existing;

            // On a miss, companyId becomes the client side only. AssignClientAsync takes the
            // vendor side from the order context, so the record is self-referencing only when
            // companyId is the logged-in company.
            return await AssignClientAsync(companyId.Value);
        }

        public Task<int> GetClientCompanyIdAsync(int clientVendorId)
        {
            return _uow.ClientVendorRepository.GetClientCompanyIdAsync(clientVendorId);
        }


        /// <summary>
        /// Client addresses the caller leaves out fall back to the vendor company's own addresses.
        /// For example, AssignClientAsync(42) called while company 7 is logged in gives client 42
        /// the billing and shipping addresses of company 7.
        /// </summary>
        public async Task<ClientVendor> AssignClientAsync(int clientCompanyId, Address clientBilling = null,
            Address clientShipping = null, string accountNumberText = null, string legacyId = null, string customClientName = null)
        {
            var vendorCompanyId = _orderContext.Company.Id;

            var currencyId = await _uow.CompanyRepository.GetCurrencyIdAsync(vendorCompanyId);

            // A vendor with no billing or shipping address on file gets a blank Address, so
            // CreateCopy below is never called on null.
            var vendorCompanyBilling = await _uow.AddressRepository.GetBillingByCompanyAsync(vendorCompanyId)
                                       ?? new Address();

            var vendorCompanyShipping = await _uow.AddressRepository.GetShippingByCompanyAsync(vendorCompanyId)
                                        ?? new Address();

            clientBilling ??= vendorCompanyBilling;
            clientShipping ??= vendorCompanyShipping;

            // All four addresses passed on are the results of CreateCopy, not the looked-up or
            // caller-supplied Address objects themselves.
            return await CreateClientVendorAsync(
                vendorCompanyId,
                clientCompanyId,
                currencyId,
                vendorCompanyBilling.CreateCopy(),
                vendorCompanyShipping.CreateCopy(),
                clientBilling.CreateCopy(),
                clientShipping.CreateCopy(),
                accountNumberText, legacyId, customClientName);
        }

        /// <summary>
        /// Adds the four addresses and the new record to the unit of work, then commits them in one
        /// CompleteAsync call. It also takes the vendor's next client account number and stores it
        /// as the service provider's last one.
        /// </summary>
        private async Task<ClientVendor> CreateClientVendorAsync(int vendorCompanyId, int clientCompanyId, int currencyId,
            Address vendorBilling, Address vendorShipping, Address clientBilling, Address clientShipping,
            string accountNumberText = null, string legacyId = null, string customClientName = null)
        {
            _uow.AddressRepository.AddRange(new[] { clientBilling, clientShipping, vendorBilling, vendorShipping });

            var serviceProvider = await _serviceProviderService.GetOrCreateServiceProviderAsync(vendorCompanyId);
            var nextClientNumber = serviceProvider.GetNextClientAccountNumber();
            // The number just taken is recorded on the provider as its last client account number.
            serviceProvider.LastClientAccountNumber = nextClientNumber;

            var clientVendor = new ClientVendor
            {
                ClientCompanyId = clientCompanyId,
                VendorCompanyId = vendorCompanyId,
                ClientStatus = Sydabex.Core.Lib.Enums.ClientStatus.Open,
                CurrencyId = currencyId,
                ClientBillingAddress = clientBilling,
                ClientShippingAddress = clientShipping,
                VendorBillingAddress = vendorBilling,
                VendorShippingAddress = vendorShipping,
                ClientAccountNumber = nextClientNumber,
                ClientLegacyId = legacyId,
                CustomClientName = customClientName,
                ClientAccountNumberText = accountNumberText ?? nextClientNumber.ToString("0000")
            };

            _uow.ClientVendorRepository.Add(clientVendor);
            await _uow.CompleteAsync(false);
            return clientVendor;
        }
    }
}
