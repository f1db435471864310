/*
 * A named department of one company, with a Desctiption string and an AcceptsServiceOrders flag.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Companies
{
	public class Department : BaseEntity
	{
		public string Name { get; set; }

		public string Desctiption { get; set; }

		public int CompanyId { get; set; }

		public bool AcceptsServiceOrders { get; set; }
	}
}
