/*
 * Ties a service group to a category by ids, with an IsDeleted flag.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
	public class ServiceType : BaseEntity
	{
		public int ServiceGroupId { get; set; }

		public int CategoryId { get; set; }

		public bool IsDeleted { get; set; }
	}
}
