/*
 * Assigns one employee to a service order, with an optional department; each row carries the ids
 * and their navigation properties.
 */
using Sydabex.Core.Entity;
using Sydabex.Entities.Companies;

namespace Sydabex.Entities.Orders
{
    public class ServiceOrderAssignment : BaseEntity
    {
        public int ServiceOrderId { get; set; }
        public int EmployeeId { get; set; }

        public int? DepartmentId { get; set; }

        public virtual ServiceOrder ServiceOrder { get; set; }
        public virtual Employee Employee { get; set; }
        public virtual Department Department { get; set; }
    }
}
