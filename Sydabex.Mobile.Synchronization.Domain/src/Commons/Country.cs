/*
 * Holds a name plus two- and three-letter ISO codes; all are plain strings with no length checks
 * here.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Commons
{
	/// <summary>
	/// Represents a country
	/// </summary>
	public class Country : BaseEntity
	{

		public string Name { get; set; }
		public string TwoLetterIsoCode { get; set; }
		public string ThreeLetterIsoCode { get; set; }
	}
}
