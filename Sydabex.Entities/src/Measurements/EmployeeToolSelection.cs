/*
 * Records that an employee picked a tool, optionally tied to a parameter, asset or service order,
 * together with primary and auxiliary flags, a selection scope, a session token and a date. It
 * carries a data-version byte array and a locally-added flag, and builds its delete-log text by
 * passing its own type name to ComposeDeletionInfo.
 */
using System;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Orders;


namespace Sydabex.Entities.Measurements
{
	public class EmployeeToolSelection : BaseEntity, IDataVersion, ILogDeleted, ILocallyAdded
	{

		#region Constructors
		public EmployeeToolSelection()
		{
		}
		#endregion

		#region Interface Implementations

		// IDataVersion Implementation
		public byte[] DataVersion { get; set; }

		// ILocallyAdded Implementation
		public bool IsLocallyAdded { get; set; }

		#endregion

		#region ILogDeleted Implementation

		public string GetDeleteInfo()
		{
			return this.ComposeDeletionInfo("EmployeeToolSelection");
		}

		#endregion

		#region Properties

		public int EmployeeId { get; set; }

		public int ToolId { get; set; }

		public int? ParameterId { get; set; }

		/// <summary>
		/// IsPrimaryTool and IsAuxiliaryTool are independent booleans, and nothing here stops both
		/// being true or both being false.
		/// </summary>
		public bool IsPrimaryTool { get; set; }

		public bool IsAuxiliaryTool { get; set; }

		public RuleSelectionScope SelectionScope { get; set; }

		public int? AssetId { get; set; }

		public int? ServiceOrderId { get; set; }

		public string SessionToken { get; set; }

		public DateTime? SelectionDate { get; set; }

		#endregion

		#region Navigation Properties
		public virtual Employee Employee { get; set; }

		public virtual ServiceOrder ServiceOrder { get; set; }

		public virtual Tool Tool { get; set; }

		public virtual Parameter Parameter { get; set; }

		#endregion

	}

}
