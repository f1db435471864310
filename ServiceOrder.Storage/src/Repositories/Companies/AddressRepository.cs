/*
 * Fetches a company's billing or shipping address by querying companies through the unit of work's
 * CompanyRepository and selecting the address navigation, rather than querying addresses through
 * this repository's own Source.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Companies;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.Companies.Interfaces;

namespace ServiceOrder.Storage.Repositories.Companies
{
    public class AddressRepository : BaseOrderRepository<Address>, IAddressRepository
    {
        /// <summary>
        /// Gives access to CompanyRepository, which both address lookups depend on.
        /// </summary>
        private readonly IOrderUnitOfWork _uow;

        public AddressRepository(OrderDbContext context, IOrderUnitOfWork uow) : base(context)
        {
            _uow = uow;
        }

        public async Task<Address> GetBillingByCompanyAsync(int companyId)
        {
            // Null when no company has this id or it has no billing address;
            // GetShippingByCompanyAsync behaves the same way for the shipping address.
            return await _uow.CompanyRepository.Source.Where(item => item.Id == companyId)
                .Select(item => item.BillingAddress)
                .FirstOrDefaultAsync();
        }

        public async Task<Address> GetShippingByCompanyAsync(int companyId)
        {
            return await _uow.CompanyRepository.Source.Where(item => item.Id == companyId)
                .Select(item => item.ShippingAddress)
                .FirstOrDefaultAsync();
        }
    }
}
