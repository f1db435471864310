/*
 * Copies the twelve fields of an address view onto one of four field groups of a service order
 * report: billing, shipping, provider billing or provider shipping. The methods are independent
 * and can be called in any order. Each one assigns only properties carrying its own prefix, so a
 * report can take all four addresses without one overwriting another.
 */
using Sydabex.Report.Datasets;
using Sydabex.Report.Views;

namespace Sydabex.Mobile.Reporting.Service.Utils
{
    public static class AddressUtil
    {
        /// <summary>
        /// Values are assigned as they are, so a null or empty part of the view replaces whatever
        /// the report held for that field.
        /// </summary>
        public static void UpdateBillingAddress(ServiceOrderReport report, AddressView address)
        {
            // A null address does nothing rather than fail, so the report's earlier values
            // survive. The report must be non-null once an address is given, or the first
            // assignment throws a NullReferenceException.
            if (address == null)
            {
                return;
            }

            report.BillingAddress1 = address.Address1;
            report.BillingAddress2 = address.Address2;
            report.BillingFirstName = address.FirstName;
            report.BillingLastName = address.LastName;
            report.BillingCompany = address.Company;
            report.BillingCity = address.City;
            // Names differ between the two types here: ZipPostalCode goes to Zip, and below,
            // CountryName goes to Country and StateProvince to State. The other three methods
            // repeat this mapping.
            report.BillingZip = address.ZipPostalCode;
            report.BillingPhoneNumber = address.PhoneNumber;
            report.BillingFaxNumber = address.FaxNumber;
            report.BillingEmail = address.Email;
            report.BillingCountry = address.CountryName;
            report.BillingState = address.StateProvince;
        }

        /// <summary>
        /// Uses the same mapping as billing, written to the Shipping-prefixed properties.
        /// </summary>
        public static void UpdateShippingAddress(ServiceOrderReport report, AddressView address)
        {
            if (address == null)
            {
                return;
            }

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
        /// The provider variants copy the same twelve fields onto the ProviderBilling and
        /// ProviderShipping properties.
        /// </summary>
        public static void UpdateProviderBillingAddress(ServiceOrderReport report, AddressView address)
        {
            if (address == null)
            {
                return;
            }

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
        /// A field added to AddressView is copied only if a line for it is added here and in the
        /// other three methods.
        /// </summary>
        public static void UpdateProviderShippingAddress(ServiceOrderReport report, AddressView address)
        {
            if (address == null)
            {
                return;
            }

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
