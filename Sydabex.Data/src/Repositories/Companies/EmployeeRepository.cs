/*
 * Fetches employee records and narrow projections of one employee, such as names, contact details
 * and stored signature images. Lookups by id return null when no employee matches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Companies;
using Sydabex.Data.Views.Employees;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Repositories.Companies
{
    internal sealed class EmployeeRepository : Repository<Employee>, IEmployeeRepository
    {
        #region Member Variables

        private readonly IUnitOfWork _uow;

        #endregion

        public EmployeeRepository(IUnitOfWork uow, DatabaseContext context) : base(context) => _uow = uow;

        /// <summary>
        /// Returns only active employees: rows marked deleted or locked are left out of the list.
        /// </summary>
        public async Task<List<Employee>> GetEmployeesByCompanyAsync(int companyId)
        {
            var result = await _uow.EmployeeRepository.Source.Where(item => item.CompanyId == companyId && !item.IsDeleted && !item.IsLocked).ToListAsync();
            return result;
        }

        /// <summary>
        /// Maps the Customer-prefixed columns onto plain FirstName, LastName, Email and Phone
        /// properties. Deleted or locked employees are not filtered out here.
        /// </summary>
        public Task<EmployeeContextView> GetEmployeeContextViewAsync(int employeeId)
        {
            return Source.Where(item => item.Id == employeeId).Select(item => new EmployeeContextView
            {
                Id = item.Id,
                CustomerId = item.CustomerId,
                FirstName = item.CustomerFirstName,
                LastName = item.CustomerLastName,
                Alias = item.Alias,
                SubscriptionEmail = item.SubscriptionEmail,
                Email = item.CustomerEmail,
                Phone = item.CustomerPhone
            }).FirstOrDefaultAsync();
        }

        /// <summary>
        /// A lighter projection than GetEmployeeContextViewAsync, carrying only the id, the name
        /// fields and the alias.
        /// </summary>
        public async Task<EmployeeFullNameView> GetEmployeeFullNameViewAsync(int employeeId)
        {
            var result = await _uow.EmployeeRepository.Source.Where(item => item.Id == employeeId).Select(item => new EmployeeFullNameView
            {
                EmployeeId = item.Id,
                FirstName = item.CustomerFirstName,
                LastName = item.CustomerLastName,
                Alias = item.Alias
            }).FirstOrDefaultAsync();

            return result;
        }

        /// <summary>
        /// Returns null both when the employee does not exist and when no client signature is
        /// stored, so callers cannot tell these cases apart.
        /// </summary>
        public async Task<byte[]> GetClientSignatureAsync(int employeeId) => await _uow.EmployeeRepository.Source.Where(item => item.Id == employeeId).Select(item => item.ClientSignature).FirstOrDefaultAsync();

        /// <summary>
        /// Vendor-side counterpart of GetClientSignatureAsync, with the same null result for a
        /// missing employee or a missing signature.
        /// </summary>
        public async Task<byte[]> GetVendorSignatureAsync(int employeeId) => await _uow.EmployeeRepository.Source.Where(item => item.Id == employeeId).Select(item => item.VendorSignature).FirstOrDefaultAsync();
    }
}
