using Sydabex.Data.Repositories.Interfaces.Companies;
using Sydabex.Data.Views.Employees;
using Sydabex.Entities.Companies;
using Sydabex.Services.Services.Companies.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Services.Services.Companies
{
    /// <summary>
    /// Servicio que proporciona métodos para acceder a la información de los employees.
    /// </summary>
    internal sealed class EmployeeService : IEmployeeService
    {
        private readonly IEmployeeRepository _employeeRepository;

        /// <summary>
        /// Uses the employee repository directly, with no unit of work, since every method here
        /// only reads.
        /// </summary>
        public EmployeeService(IEmployeeRepository employeeRepository)
        {
            _employeeRepository = employeeRepository;
        }

        /// <summary>
        /// Obtiene la lista de empleados de una empresa.
        /// </summary>
        /// <param name="companyId">El Id de la empresa.</param>
        /// <returns>Una lista de <see cref="Employee"/> de la empresa indicada.</returns>
        public async Task<List<Employee>> GetEmployeeListAsync(int companyId)
        {
            // The company id is passed through unchanged, so an unknown id gets whatever the
            // repository returns for it.
            return await _employeeRepository.GetEmployeesByCompanyAsync(companyId);
        }

        public async Task<EmployeeFullNameView> GetEmployeeFullNameViewAsync(int employeeId)
        {
            return await _employeeRepository.GetEmployeeFullNameViewAsync(employeeId);
        }
        public async Task<EmployeeContextView> GetEmployeeContextViewAsync(int employeeId)
        {
            return await _employeeRepository.GetEmployeeContextViewAsync(employeeId);
        }

    }
}
