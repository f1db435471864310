/*
 * Links an employee to a company they work for, with a flag for whether synchronization has been
 * configured. Create starts the flag false and ConfigureSynchronization sets it true; no method
 * here turns it back.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Commons
{
    public class WorkCompany : BaseEntity
    {
        public int CompanyId { get; set; }

        public int EmployeeId { get; set; }

        public bool SynchronizationConfigured { get; set; }

        public static WorkCompany Create(int companyId, int employeeId)
        {
            var item = new WorkCompany
            {
                CompanyId = companyId,
                EmployeeId = employeeId,
                SynchronizationConfigured = false
            };

            return item;
        }

        public void ConfigureSynchronization()
        {
            SynchronizationConfigured = true;
        }
    }
}
