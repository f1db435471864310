using Sydabex.Core.Entity;
using System;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Companies
{
	/// <summary>
	/// Join row mapping a client site to a vendor site.
	/// </summary>
	public class ClientVendorSite : BaseEntity
	{
		public int ClientSiteId { get; set; }

		public int VendorSiteId { get; set; }

		public DateTime UpdatedOnUtc { get; set; }

		public DateTime CreatedOnUtc { get; set; }
	}
}
