/*
 * Gives a price, possibly null, for one attribute value of a service task price.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
	public class ServiceTaskPriceAttribute : BaseEntity
	{
		public int ServiceTaskPriceId { get; set; }

		public string AttributeValue { get; set; }

		public decimal? Price { get; set; }
	}
}
