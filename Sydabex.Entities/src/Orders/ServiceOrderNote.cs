using System;

namespace Sydabex.Entities.Orders
{
	using Sydabex.Core.Entity;
	using Sydabex.Core.Entities;
	using Sydabex.Core.Lib.Enums;
	using Sydabex.Database.Interfaces;

	/// <summary>
	/// Holds a dated note on a service order, with short and full message text, an attachments
	/// string and a note type. The owner is kept as an optional employee id plus a name string. The
	/// note tracks only its creation time and has no data version or delete logging.
	/// </summary>
	public class ServiceOrderNote : BaseEntity, ICreatedOnUtc, ILocallyAdded
	{

		#region Constructors

		public ServiceOrderNote()
		{
		}

		#endregion

		#region Properties

		public int ServiceOrderId { get; set; }

		public DateTime Date { get; set; }

		public int? OwnerId { get; set; }

		public string Owner { get; set; }

		public string ShortMessage { get; set; }

		public string Message { get; set; }

		public string Attachments { get; set; }

		public ServiceOrderNoteType ServiceOrderNoteType { get; set; }

		public DateTime CreatedOnUtc { get; set; }

		// ILocallyAdded Implementation
		public bool IsLocallyAdded { get; set; }

		#endregion

		#region Navigation Properties

		public virtual ServiceOrder ServiceOrder { get; set; }

		public virtual Entities.Companies.Employee OwnerEmployee { get; set; }

		#endregion

	}
}
