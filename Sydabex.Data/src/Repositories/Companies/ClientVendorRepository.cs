/*
 * Looks up client–vendor links between two companies, either by the pair of company IDs or through
 * a service order. Pair lookups filter the entity set on both vendor and client IDs and take the
 * first match. The vendor's client list runs raw SQL through the unit of work, which also supplies
 * the service order set used by the service-order lookups.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Companies;
using Sydabex.Data.Views.Companies;
using Sydabex.Data.Views.Orders;
using Sydabex.Entities.Companies;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Companies
{
    internal sealed class ClientVendorRepository : Repository<ClientVendor>, IClientVendorRepository
    {
        private readonly IUnitOfWork _uow;

        public ClientVendorRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
        {
            _uow = uow;
        }

        /// <summary>
        /// Returns the first link whose vendor and client IDs both match, or null when the pair has
        /// no link.
        /// </summary>
        public async Task<ClientVendor> GetClientVendorAsync(int vendorCompanyId, int clientCompanyId)
        {
            return await Source
                .Where(item => item.ClientCompanyId == clientCompanyId)
                .Where(item => item.VendorCompanyId == vendorCompanyId)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Projects only the Id, so a pair with no link yields 0 rather than null.
        /// </summary>
        public async Task<int> GetClientVendorIdAsync(int vendorCompanyId, int clientCompanyId)
        {
            return await Source
                .Where(item => item.VendorCompanyId == vendorCompanyId)
                .Where(item => item.ClientCompanyId == clientCompanyId)
                .Select(item => item.Id)
                .FirstOrDefaultAsync();
        }

        public async Task<List<ClientCompanyView>> GetClientCompanyViewsAsync(int vendorCompanyId)
        {
            // Names and contact fields come from the link's own client shipping address when set,
            // otherwise from the company's shipping address; the company name prefers the Company
            // row first. All joins are inner joins, so a link missing either address or its
            // company row is left out. Rows sort by the merged CompanyName.
            const string sql = @"SELECT
    clientVendor.Id as ClientVendorId,
    clientVendor.ClientCompanyId,
    coalesce(company.CompanyName, cvAddress.Company, companyAddress.Company) as CompanyName,
    company.AlternativeNames as AlternativeName,
    ifnull(cvAddress.FirstName, companyAddress.FirstName) as FirstName,
    ifnull(cvAddress.LastName, companyAddress.LastName) as LastName,
    ifnull(cvAddress.PhoneNumber, companyAddress.PhoneNumber) as Phone
FROM ClientVendor clientVendor
JOIN Address cvAddress on clientVendor.ClientShippingAddressId = cvAddress.Id
JOIN Company company on clientVendor.ClientCompanyId = company.Id
JOIN Address companyAddress on company.ShippingAddressId = companyAddress.Id

WHERE
clientVendor.VendorCompanyId = @VendorCompanyId
ORDER BY CompanyName ASC";

            // The vendor ID is passed as a SQLite parameter rather than written into the SQL text.
            return await _uow.QueryAsync<ClientCompanyView>(sql, new SqliteParameter("@VendorCompanyId", vendorCompanyId));
        }

        /// <summary>
        /// Returns only the link Id and its CurrencyId, or null when the pair has no link.
        /// </summary>
        public async Task<ClientVendorCurrencyView> GetClientVendorCurrencyViewAsync(int vendorCompanyId, int clientCompanyId)
        {
            return await Source
                .Where(item => item.VendorCompanyId == vendorCompanyId)
                .Where(item => item.ClientCompanyId == clientCompanyId)
                .Select(item => new ClientVendorCurrencyView()
                {
                    ClientVendorId = item.Id,
                    CurrencyId = item.CurrencyId
                })
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Reads the client company through the service order's ClientVendor navigation, and an
        /// unknown order ID yields 0; the task is returned without awaiting.
        /// </summary>
        public Task<int> GetClientCompanyIdByServiceOrderAsync(int serviceOrderId)
        {
            return _uow.ServiceOrderRepository.Source
                .Where(item => item.Id == serviceOrderId)
                .Select(item => item.ClientVendor.ClientCompanyId)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Same lookup for the vendor side; an unknown order ID yields 0.
        /// </summary>
        public Task<int> GetVendorCompanyIdByServiceOrderAsync(int serviceOrderId)
        {
            return _uow.ServiceOrderRepository.Source
                .Where(item => item.Id == serviceOrderId)
                .Select(item => item.ClientVendor.VendorCompanyId)
                .FirstOrDefaultAsync();
        }
    }
}
