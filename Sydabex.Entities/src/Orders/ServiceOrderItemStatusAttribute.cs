/*
 * Attaches a named attribute to a service order item status, holding where the attribute comes
 * from, the value to compare against and the CompareRule to apply. The status owns it through
 * ServiceOrderItemStatusId.
 */
using System;

namespace Sydabex.Entities.Orders
{
	using Sydabex.Core.Entity;
	using Sydabex.Core.Lib.Enums;

	public class ServiceOrderItemStatusAttribute : BaseEntity
	{

		#region Constructors

		public ServiceOrderItemStatusAttribute()
		{
		}

		#endregion

		#region Properties

		public int ServiceOrderItemStatusId { get; set; }

		public string AttributeName { get; set; }

		public ServiceOrderItemStatusAttributeSource AttributeSource { get; set; }

		public string AttributeValue { get; set; }

		public CompareRule CompareRule { get; set; }
		public DateTime UpdatedOnUtc { get; set; }
		public DateTime CreatedOnUtc { get; set; }

		#endregion

		#region Navigation Properties

		public virtual ServiceOrderItemStatus ServiceOrderItemStatus { get; set; }

		#endregion
	}

}
