/*
 * Ties an asset to a vendor site and a client-vendor relationship by ids. It also holds free-text
 * vendor tag and notes, the Asset navigation, an IsLocallyAdded flag, DataVersion and an update
 * time.
 */
using Sydabex.Core.Entity;
using Sydabex.Database.Interfaces;
using System;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Assets
{
	public class AssetVendor : BaseEntity, ILocallyAdded, IDataVersion
	{
		public int AssetId { get; set; }

		public int VendorSiteId { get; set; }

		public int ClientVendorId { get; set; }

		public string VendorTag { get; set; }

		public string VendorNotes { get; set; }

		public virtual Asset Asset { get; set; }

		public bool IsLocallyAdded { get; set; }
		public byte[] DataVersion { get; set; }

		public DateTime UpdatedOnUtc { get; set; }
	}
}
