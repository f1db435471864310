using Sydabex.Core.Entity;
using MsEmployee = Sydabex.Mobile.Synchronization.Domain.Models.Companies.Employee;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Orders
{
    /// <summary>
    /// Class ServiceOrderAssignment
    /// </summary>
    public class ServiceOrderAssignment : BaseEntity
    {
        /// <summary>
        /// Gets or sets the service order identifier.
        /// </summary>
        /// <value>The service order identifier.</value>
        public int ServiceOrderId { get; set; }

        /// <summary>
        /// Gets or sets the employee identifier.
        /// </summary>
        /// <value>The employee identifier.</value>
        public int EmployeeId { get; set; }

        /// <summary>
        /// Gets or sets the department identifier.
        /// </summary>
        /// <value>The department identifier.</value>
        public int? DepartmentId { get; set; }
    }
}
