/*
 * Links a service pricing to one site by ids, with creation and update UTC times.
 */
using Sydabex.Core.Entity;
using System;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
	public class ServicePricingSite : BaseEntity
	{
		public int ServicePricingId { get; set; }

		public int SiteId { get; set; }

		public DateTime CreatedOnUtc { get; set; }

		public DateTime UpdatedOnUtc { get; set; }
	}
}
