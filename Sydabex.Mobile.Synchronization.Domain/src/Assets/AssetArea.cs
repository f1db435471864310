/*
 * Links one asset to one area by their integer ids.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Assets
{
	public class AssetArea : BaseEntity
	{
		public int AreaId { get; set; }

		public int AssetId { get; set; }
	}
}
