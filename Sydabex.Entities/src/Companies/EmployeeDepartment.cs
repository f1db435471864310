/*
 * Join row placing an employee in a department with a free-text position; it backs
 * Department.EmployeeDepartments and Employee.EmployeeDepartments.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Companies
{
    public class EmployeeDepartment : BaseEntity
    {
        #region Opreperties

        public int EmployeeId { get; set; }
        public int DepartmentId { get; set; }
        public string Position { get; set; }

        #endregion Opreperties

        #region  Navigation Properties

        public virtual Department Department { get; set; }
        public virtual Employee Employee { get; set; }

        #endregion Navigation Properties
    }
}
