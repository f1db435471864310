/*
 * Places one employee in one department by ids, with a free-text Position.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Companies
{
	public class EmployeeDepartment : BaseEntity
	{
		public int EmployeeId { get; set; }

		public int DepartmentId { get; set; }

		public string Position { get; set; }
	}
}
