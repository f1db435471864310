/*
 * A named state with an abbreviation, belonging to a country by CountryId.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Commons
{
	public class State : BaseEntity
	{

		public int CountryId { get; set; }
		public string Name { get; set; }
		public string Abbreviation { get; set; }
	}
}
