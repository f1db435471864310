/*
 * Declares employee data access: the employees of a company, context and full-name views, and
 * client or vendor signatures as byte arrays, each keyed by employee id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Employees;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Repositories.Interfaces.Companies
{
    public interface IEmployeeRepository : IRepository<Employee>
    {
        Task<List<Employee>> GetEmployeesByCompanyAsync(int companyId);

        Task<EmployeeContextView> GetEmployeeContextViewAsync(int employeeId);

        Task<EmployeeFullNameView> GetEmployeeFullNameViewAsync(int employeeId);

        Task<byte[]> GetClientSignatureAsync(int employeeId);

        Task<byte[]> GetVendorSignatureAsync(int employeeId);
    }
}
