/*
 * Links one employee, and optionally a department, to a service order, and keys the link by the
 * three ids.
 */
using System;
using Sydabex.Core.Entities;
using ServiceOrderCommon.Domain.Models.Companies;

namespace ServiceOrderCommon.Domain.Models.Orders
{
    public class ServiceOrderAssignment : BaseServiceOrderCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata
    {
        public int ServiceOrderId { get; set; }

        public int EmployeeId { get; set; }
        public int? DepartmentId { get; set; }

        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        public virtual ServiceOrder ServiceOrder { get; set; }
        public virtual Employee Employee { get; set; }
        public virtual Department Department { get; set; }

        public string GetMetadata()
        {
            // A null DepartmentId formats as empty, so an assignment with no department yields a
            // key such as 12|34| .
            return string.Format("{0}|{1}|{2}", ServiceOrderId, EmployeeId, DepartmentId);
        }

        // Essential public methods
        public static ServiceOrderAssignment Create(int employeeId, int serviceOrderId)
        {
            // Only the employee and order ids are filled, so DepartmentId stays null and both
            // timestamps keep their defaults.
            return new ServiceOrderAssignment
            {
                EmployeeId = employeeId,
                ServiceOrderId = serviceOrderId, 
            };
        }
    }
}
