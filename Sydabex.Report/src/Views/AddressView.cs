/*
 * Holds one address row from a query: its AddressType and the twelve contact fields that
 * AddressUtil copies onto a report. IsAddressEmpty tells whether every contact field is blank.
 */
using Sydabex.Core.Lib.Extensions;
using Sydabex.Database.Interfaces;
using Sydabex.Report.Core.Enums;

namespace Sydabex.Report.Views
{
	public sealed class AddressView : IQueryView
	{
		public AddressType AddressType
		{ get; set; }

		public string FirstName
		{ get; set; }

		public string LastName
		{ get; set; }

		public string Email
		{ get; set; }

		public string Company
		{ get; set; }

		public string City
		{ get; set; }

		public string Address1
		{ get; set; }

		public string Address2
		{ get; set; }

		public string ZipPostalCode
		{ get; set; }

		public string FaxNumber
		{ get; set; }

		public string PhoneNumber
		{ get; set; }

		public string CountryName
		{ get; set; }

		public string StateProvince
		{ get; set; }

		/// <summary>
		/// AddressType is not part of the check, so a view with only its type set still counts as
		/// empty. Any single field with text, such as a City, makes the result false.
		/// </summary>
		public bool IsAddressEmpty()
		{
			return FirstName.IsNullOrWhiteSpace() && LastName.IsNullOrWhiteSpace() && Email.IsNullOrWhiteSpace() &&
			       Company.IsNullOrWhiteSpace() && City.IsNullOrWhiteSpace() && Address1.IsNullOrWhiteSpace() &&
			       Address2.IsNullOrWhiteSpace() && ZipPostalCode.IsNullOrWhiteSpace() &&
			       FaxNumber.IsNullOrWhiteSpace() && PhoneNumber.IsNullOrWhiteSpace() &&
			       CountryName.IsNullOrWhiteSpace() && StateProvince.IsNullOrWhiteSpace();
		}
	}
}
