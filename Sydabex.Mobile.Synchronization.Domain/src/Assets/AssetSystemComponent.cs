/*
 * Links two assets, one as system and one as component, each id paired with an Asset navigation;
 * IsServiceTogether flags the pair. Also carries timestamps, DataVersion and IsLocallyAdded.
 */
using Sydabex.Core.Entity;
using Sydabex.Database.Interfaces;
using System;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Assets
{
	public class AssetSystemComponent : BaseEntity, IDataVersion, ILocallyAdded
	{
		public int AssetSystemId { get; set; }

		public int AssetComponentId { get; set; }
		public bool IsServiceTogether { get; set; }

		public DateTime CreatedOnUtc { get; set; }

		public DateTime UpdatedOnUtc { get; set; }

		public virtual Asset AssetSystem { get; set; }

		public virtual Asset AssetComponent { get; set; }

		public byte[] DataVersion { get; set; }

		public bool IsLocallyAdded { get; set; }
	}
}
