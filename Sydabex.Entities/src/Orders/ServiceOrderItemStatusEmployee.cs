/*
 * Links one employee to one service order item status by their two ids, with UTC timestamps.
 * Unlike most navigation properties in these files, both references are declared non-virtual.
 */
using System;
using Sydabex.Core.Entity;
using Sydabex.Entities.Companies;

namespace Sydabex.Entities.Orders
{
	public class ServiceOrderItemStatusEmployee : BaseEntity
	{

		#region Constructors

		public ServiceOrderItemStatusEmployee()
		{
		}

		#endregion

		#region Properties

		public int ServiceOrderItemStatusId { get; set; }

		public int EmployeeId { get; set; }
		
		public DateTime UpdatedOnUtc { get; set; }
		
		public DateTime CreatedOnUtc { get; set; }

		#endregion

		#region Navigation Properties

		public ServiceOrderItemStatus ServiceOrderItemStatus { get; set; }

		public Employee Employee { get; set; }

		#endregion
	}

}
