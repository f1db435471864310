/*
 * Copies an AddressView's contact fields onto one of four groups of flat properties on a
 * ServiceOrderReport: billing, shipping, provider billing and provider shipping. Each method
 * writes the same twelve values into its own prefixed group and leaves the other groups untouched,
 * so a caller fills each group it needs by calling the matching method once. A null address
 * returns at once, which keeps whatever the report already held in that group.
 */
using Sydabex.Report.Datasets;
using Sydabex.Report.Views;

namespace Sydabex.Report.Utils
{
	public static class AddressUtil
	{
		/// <summary>
		/// ZipPostalCode goes to BillingZip, CountryName to BillingCountry and StateProvince to
		/// BillingState; the other nine properties keep the same name after the prefix. Values are
		/// assigned as they are, so null or blank strings overwrite anything the report held
		/// before.
		/// </summary>
		public static void UpdateBillingAddress(ServiceOrderReport report, AddressView address)
		{
			if (address == null)
				return;

			report.BillingAddress1 = address.Address1;
			report.BillingAddress2 = address.Address2;
			report.BillingFirstName = address.FirstName;
			report.BillingLastName = address.LastName;
			report.BillingCompany = address.Company;
			report.BillingCity = address.City;
			report.BillingZip = address.ZipPostalCode;
			report.BillingPhoneNumber = address.PhoneNumber;
			report.BillingFaxNumber = address.FaxNumber;
			report.BillingEmail = address.Email;
			report.BillingCountry = address.CountryName;
			report.BillingState = address.StateProvince;
		}

		/// <summary>
		/// Same mapping as the billing method, into the Shipping-prefixed properties. The view's
		/// AddressType is never read, so the caller alone decides which group an address lands in.
		/// </summary>
		public static void UpdateShippingAddress(ServiceOrderReport report, AddressView address)
		{
			if (address == null)
				return;

			report.ShippingAddress1 = address.Address1;
			report.ShippingAddress2 = address.Address2;
			report.ShippingFirstName = address.FirstName;
			report.ShippingLastName = address.LastName;
			report.ShippingCompany = address.Company;
			report.ShippingCity = address.City;
			report.ShippingZip = address.ZipPostalCode;
			report.ShippingPhoneNumber = address.PhoneNumber;
			report.ShippingFaxNumber = address.FaxNumber;
			report.ShippingEmail = address.Email;
			report.ShippingCountry = address.CountryName;
			report.ShippingState = address.StateProvince;
		}

		/// <summary>
		/// Same twelve-field mapping again, into the ProviderBilling-prefixed properties.
		/// </summary>
		public static void UpdateProviderBillingAddress(ServiceOrderReport report, AddressView address)
		{
			if (address == null)
				return;

			report.ProviderBillingAddress1 = address.Address1;
			report.ProviderBillingAddress2 = address.Address2;
			report.ProviderBillingFirstName = address.FirstName;
			report.ProviderBillingLastName = address.LastName;
			report.ProviderBillingCompany = address.Company;
			report.ProviderBillingCity = address.City;
			report.ProviderBillingZip = address.ZipPostalCode;
			report.ProviderBillingPhoneNumber = address.PhoneNumber;
			report.ProviderBillingFaxNumber = address.FaxNumber;
			report.ProviderBillingEmail = address.Email;
			report.ProviderBillingCountry = address.CountryName;
			report.ProviderBillingState = address.StateProvince;
		}

		/// <summary>
		/// Same mapping into the ProviderShipping-prefixed properties.
		/// </summary>
		public static void UpdateProviderShippingAddress(ServiceOrderReport report, AddressView address)
		{
			if (address == null)
				return;

			report.ProviderShippingAddress1 = address.Address1;
			report.ProviderShippingAddress2 = address.Address2;
			report.ProviderShippingFirstName = address.FirstName;
			report.ProviderShippingLastName = address.LastName;
			report.ProviderShippingCompany = address.Company;
			report.ProviderShippingCity = address.City;
			report.ProviderShippingZip = address.ZipPostalCode;
			report.ProviderShippingPhoneNumber = address.PhoneNumber;
			report.ProviderShippingFaxNumber = address.FaxNumber;
			report.ProviderShippingEmail = address.Email;
			report.ProviderShippingCountry = address.CountryName;
			report.ProviderShippingState = address.StateProvince;
		}
	}
}
