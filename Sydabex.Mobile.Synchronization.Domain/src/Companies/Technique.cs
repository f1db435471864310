/*
 * A named technique owned by a company, tied to one MeasuredQuantityId, with a description and
 * document number and section text.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Companies
{
	public class Technique : BaseEntity
	{
		public int CompanyId { get; set; }

		public int MeasuredQuantityId { get; set; }

		public string TechniqueName { get; set; }

		public string TechniqueDescription { get; set; }

		public string DocumentNumber { get; set; }

		public string DocumentSection { get; set; }
	}
}
