/*
 * Sealed link between a service group and a site by ids.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
	public sealed class ServiceTemplateSite : BaseEntity
	{
		public int ServiceGroupId { get; set; }
		public int SiteId { get; set; }
	}
}
