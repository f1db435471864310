/*
 * Defines a company's named work status for service order items, optionally limited to a service
 * group or level. Flags say whether choosing the status requires password re-entry or an
 * explanation. It links to allowed transitions through two collections of each link type, one for
 * each side of the link, and also to attribute rules and assigned employees.
 */
using System;

namespace Sydabex.Entities.Orders
{
	using System.Collections.Generic;

	using Sydabex.Core.Entity;
	using Sydabex.Core.Lib.Enums;

	using Sydabex.Entities.Companies;
	using Sydabex.Entities.Levels;

	public class ServiceOrderItemStatus : BaseEntity
	{

		#region Constructors

		public ServiceOrderItemStatus()
		{
		}

		#endregion

		#region Properties

		public int CompanyId { get; set; }

		public WorkStatus StatusType { get; set; }

		public string StatusTitle { get; set; }

		/// <summary>
		/// ServiceOrderItemStatusHistory records the matching IsPasswordReentered and Explanation
		/// values when a status is chosen.
		/// </summary>
		public bool IsReenterPassword { get; set; }

		public bool IsProvideExplanation { get; set; }

		public int? ServiceGroupId { get; set; }

		public int? ServiceLevelId { get; set; }
		public DateTime UpdatedOnUtc { get; set; }
		public DateTime CreatedOnUtc { get; set; }

		#endregion

		#region Navigation Properties
		public virtual ServiceLevel ServiceLevel { get; set; }
		public virtual ServiceGroup ServiceGroup { get; set; }
		public virtual ICollection<CurrentNextServiceOrderItemStatus> CurrentStatuses { get; set; }

		public virtual ICollection<CurrentNextServiceOrderItemStatus> NextAfterCurrentStatuses { get; set; }

		public virtual ICollection<PriorNextServiceOrderItemStatus> PriorStatuses { get; set; }

		public virtual ICollection<PriorNextServiceOrderItemStatus> NextAfterPriorStatuses { get; set; }

		public virtual ICollection<ServiceOrderItemStatusAttribute> ServiceOrderItemStatusAttributes { get; set; }

		public virtual ICollection<ServiceOrderItemStatusEmployee> ServiceOrderItemStatusEmployees { get; set; }

		#endregion
	}

}
