/*
 * Links one asset to one standard by their integer ids.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Assets
{
	public class AssetStandard : BaseEntity
	{
		public int AssetId { get; set; }

		public int StandardId { get; set; }
	}
}
