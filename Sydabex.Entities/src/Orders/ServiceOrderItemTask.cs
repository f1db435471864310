/*
 * Holds one checklist task on a service order item, copied from an optional service task. It
 * stores description texts, a display order, availability, a pass or fail outcome, as-found and
 * as-left details, charge, time and price, plus its child checklist fields. It carries a data
 * version and a locally-added flag, and builds its delete-log text from its type name.
 */
using System;

namespace Sydabex.Entities.Orders
{
	using System.Collections.Generic;

	using Sydabex.Core.Lib.Enums;

	using Sydabex.Core.Entity;
	using Sydabex.Core.Entities;
	using Sydabex.Database.Interfaces;

	using Sydabex.Entities.Levels;

	public class ServiceOrderItemTask : BaseEntity, IDataVersion, ILogDeleted, ILocallyAdded, IUpdatedOnUtc
	{

		#region Constructors
		public ServiceOrderItemTask()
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

		public string TaskName { get; set; }

		public string ServiceTaskDescription { get; set; }

		public string ServiceLevelDescription { get; set; }

		public string TextValue { get; set; }

		public bool HideFromChecklist { get; set; }

		public ServiceTaskAvailability Availability { get; set; }

		/// <summary>
		/// Nullable, so besides true and false it can hold no outcome at all.
		/// </summary>
		public bool? ChecklistPassFail { get; set; }

		public int DisplayOrder { get; set; }

		/// <summary>
		/// Nullable, so a task can exist with no ServiceTask behind it, whereas ServiceOrderItemId
		/// is required.
		/// </summary>
		public int? ServiceTaskId { get; set; }

		public int ServiceOrderItemId { get; set; }

		public decimal? ServiceCharge { get; set; }

		public decimal? TimeSpent { get; set; }

		public bool IsHourly { get; set; }

		public decimal? Price { get; set; }

		public string AsFoundDetails { get; set; }

		public string AsLeftDetails { get; set; }

		public string UpdatedBy { get; set; }

		public bool Override { get; set; }

		public DateTime UpdatedOnUtc { get; set; }

		public DateTime CreatedOnUtc { get; set; }
		
		
		#endregion

		#region Navigation Properties

		public virtual ServiceOrderItem ServiceOrderItem { get; set; }

		public virtual ServiceTask ServiceTask { get; set; }

		public virtual ICollection<ServiceOrderItemField> ServiceOrderItemFields { get; set; }

		#endregion
		
		#region ILogDeleted Implementation
		public string GetDeleteInfo()
		{
			return this.ComposeDeletionInfo("ServiceOrderItemTask");
		}

		#endregion

		
	}
}
