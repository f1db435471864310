/*
 * Holds a postal and contact address as plain strings; CountryId and StateProvinceId are nullable,
 * so an address need not name a country or state. Carries DataVersion and IsLocallyAdded.
 */
using Sydabex.Core.Entity;
using Sydabex.Database.Interfaces;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Commons
{
	public class Address : BaseEntity, IDataVersion, ILocallyAdded
	{
		public int? CountryId { get; set; }
		public int? StateProvinceId { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Email { get; set; }
		public string Company { get; set; }
		public string City { get; set; }
		public string Address1 { get; set; }
		public string Address2 { get; set; }
		public string ZipPostalCode { get; set; }
		public string PhoneNumber { get; set; }
		public string FaxNumber { get; set; }
		public byte[] DataVersion { get; set; }

		public bool IsLocallyAdded { get; set; }
	}
}
