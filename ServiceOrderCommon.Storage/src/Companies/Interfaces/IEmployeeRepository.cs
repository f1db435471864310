/*
 * Adds to the shared int-keyed repository for Employee a batch view query over an array of
 * employee ids. It also adds two per-employee queries that each return a raw byte array, and the
 * signature declares no format for those bytes.
 */
using Sydabex.Core.Shared.Models.Employees;
using ServiceOrderCommon.Domain.Models.Companies;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Companies.Interfaces
{
    public interface IEmployeeRepository : IBaseOrderRepository<Employee>
    {
        Task<List<EmployeeSelectView>> GetEmployeeSelectViewsAsync(int[] employeeIds);

        Task<byte[]> GetClientSignatureAsync(int employeeId);

        Task<byte[]> GetVendorSignatureAsync(int employeeId);
    }
}
