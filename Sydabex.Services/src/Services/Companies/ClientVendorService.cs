/*
 * Reads the client companies of the current company through the unit of work, with every query
 * scoped by the context's CompanyId.
 */
namespace Sydabex.Services.Services.Companies
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Sydabex.Core.Interfaces;
    using Sydabex.Data.Persistence.Uow;
    using Sydabex.Data.Views.Companies;
    using Sydabex.Services.Services.Companies.Interfaces;

    /// <summary>
    /// The clients of the current (vendor) company.
    /// </summary>
    internal sealed class ClientVendorService : IClientVendorService
    {
        private readonly IUnitOfWork _uow;
        private readonly ISydabexContext _sydabexContext;

        public ClientVendorService(IUnitOfWork uow, ISydabexContext sydabexContext)
        {
            _uow = uow;
            _sydabexContext = sydabexContext;
        }

        public async Task<List<ClientCompanyView>> GetClientCompanyViewsAsync()
        {
            return await _uow.ClientVendorRepository.GetClientCompanyViewsAsync(_sydabexContext.CompanyId);
        }

        /// <summary>
        /// Returns the Id of the client-vendor link row, not a company id. It returns null when the
        /// current company has no link to the given client.
        /// </summary>
        public async Task<int?> GetClientVendorAsync(int clientCompanyId)
        {
            var clientVendor = await _uow.ClientVendorRepository.GetClientVendorAsync(_sydabexContext.CompanyId, clientCompanyId);
            return clientVendor?.Id;
        }
    }
}
