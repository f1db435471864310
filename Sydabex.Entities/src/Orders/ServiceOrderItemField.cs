/*
 * Stores one named, typed field of a checklist task on a service order item, holding its current
 * value and a template string. It is linked to its task through ServiceOrderItemTaskId. It carries
 * a data version and a locally-added flag, and builds its delete-log text from its type name.
 */
using System;

namespace Sydabex.Entities.Orders
{
	using Sydabex.Core.Lib.Enums;

	using Sydabex.Core.Entity;
	using Sydabex.Core.Entities;
	using Sydabex.Database.Interfaces;

	public class ServiceOrderItemField : BaseEntity, IDataVersion, ILogDeleted, ILocallyAdded, IUpdatedOnUtc
	{

		#region Constructors

		public ServiceOrderItemField()
		{


		}

		#endregion

		#region Interface Implementations

		// IDataVersion Implementation
		public byte[] DataVersion { get; set; }

		// ILocallyAdded Implementation
		public bool IsLocallyAdded { get; set; }

		#endregion
		
		#region Properties

		public string Name { get; set; }

		public ChecklistFieldType Type { get; set; }

		public string Value { get; set; }

		public string Template { get; set; }

		public DateTime UpdatedOnUtc { get; set; }

		public int ServiceOrderItemTaskId { get; set; }



		#endregion

		#region Navigation Properties
		
		public virtual ServiceOrderItemTask ServiceOrderItemTask { get; set; }

		#endregion
		
		#region ILogDeleted Implementation

		public string GetDeleteInfo()
		{
			return this.ComposeDeletionInfo("ServiceOrderItemField");
		}

		#endregion

		
	}

}
