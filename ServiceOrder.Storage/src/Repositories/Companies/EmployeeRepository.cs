/*
 * Reads employee data: select views for a batch of ids, shaped by SelectEmployeeSelectView, and
 * the stored client or vendor signature bytes of one employee.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Shared.Models.Employees;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrder.Storage.Repositories.Companies.Extensions;
using ServiceOrderCommon.Domain.Models.Companies;
using ServiceOrderCommon.Storage.Repositories.Companies.Interfaces;

namespace ServiceOrder.Storage.Repositories.Companies
{
    public class EmployeeRepository : BaseOrderRepository<Employee>, IEmployeeRepository
    {
        public EmployeeRepository(OrderDbContext context) : base (context)
        {
        }

        public async Task<List<EmployeeSelectView>> GetEmployeeSelectViewsAsync(int[] employeeIds)
        {
            // A null or empty id array returns an empty list without querying the database.
            if (employeeIds == null || !employeeIds.Any())
            {
                return new List<EmployeeSelectView>();
            }

            // employeeIds.Contains is translated into a membership test in the query; ids with no
            // employee are simply absent, so the list can be shorter than the input.
            return await Source.Where(item => employeeIds.Contains(item.Id)).SelectEmployeeSelectView()
                .ToListAsync();
        }

        public async Task<byte[]> GetClientSignatureAsync(int employeeId)
        {
            // Null when no employee has this id or no signature is stored; the vendor signature
            // lookup below works the same way.
            return await Source
                .Where(item => item.Id == employeeId)
                .Select(item => item.ClientSignature)
                .FirstOrDefaultAsync();
        }

        public async Task<byte[]> GetVendorSignatureAsync(int employeeId)
        {
            return await Source
                .Where(item => item.Id == employeeId)
                .Select(item => item.VendorSignature)
                .FirstOrDefaultAsync();
        }
    }
}
