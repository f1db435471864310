/*
 * Prices one service task under one pricing, optionally per service type, with a nullable Price,
 * an IsHourly flag and an AttributeName string.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
	public class ServiceTaskPrice : BaseEntity
	{
		public int ServicePricingId { get; set; }

		public int ServiceTaskId { get; set; }

		public int? ServiceTypeId { get; set; }

		public bool IsHourly { get; set; }

		public decimal? Price { get; set; }

		public string AttributeName { get; set; }
	}
}
