using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Views.Employees;
using Sydabex.Entities.Companies;

namespace Sydabex.Services.Services.Companies.Interfaces
{
    /// <summary>
    /// Employees of a company, with name and context views.
    /// </summary>
    public interface IEmployeeService
    {
        /// <summary>
        /// Gets active employees for user
        /// </summary>
        /// <param name="companyId">Current Company Id</param>
        /// <returns>Employee list</returns>
        Task<List<Employee>> GetEmployeeListAsync(int companyId);

        /// <summary>
        /// Name view for one employee.
        /// </summary>
        Task<EmployeeFullNameView> GetEmployeeFullNameViewAsync(int employeeId);

        Task<EmployeeContextView> GetEmployeeContextViewAsync(int employeeId);
    }
}
