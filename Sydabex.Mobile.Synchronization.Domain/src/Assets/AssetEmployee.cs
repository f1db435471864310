/*
 * Links an asset to an employee by ids, with an IsLocallyAdded flag for ILocallyAdded.
 */
using Sydabex.Core.Entity;
using Sydabex.Database.Interfaces;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Assets
{
	public class AssetEmployee : BaseEntity, ILocallyAdded
	{
		public int AssetId { get; set; }
		public int EmployeeId { get; set; }
		public bool IsLocallyAdded { get; set; }
	}
}
