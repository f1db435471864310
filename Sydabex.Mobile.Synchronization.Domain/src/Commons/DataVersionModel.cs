/*
 * Pairs an entity id with its DataVersion bytes, without deriving from BaseEntity.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Commons
{
	public class DataVersionModel : IDataVersion
	{
		public int EntityId { get; set; }

		public byte[] DataVersion { get; set; }
	}
}
