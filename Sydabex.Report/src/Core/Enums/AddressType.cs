using System;

namespace Sydabex.Report.Core.Enums
{
    /// <summary>
    /// Type of address.
    /// </summary>
    public enum AddressType
    {
        /// <summary>
        /// Type of ordered billing address.
        /// </summary>
        OrderBilling = 0,

        /// <summary>
        /// Type of ordered shipping address.
        /// </summary>
        OrderShipping = 1,

        /// <summary>
        /// Type of vendor site billing address.
        /// </summary>
        VendorSiteBilling = 2,

        /// <summary>
        /// Type of vendor site shipping address.
        /// </summary>
        VendorSiteShipping = 3,

        /// <summary>
        /// Type of vendor company billing address.
        /// </summary>
        VendorCompanyBilling = 4,

        /// <summary>
        /// Type of vendor company shipping address.
        /// </summary>
        VendorCompanyShipping = 5,

        /// <summary>
        /// The order's billing address.
        /// </summary>
        Billing = OrderBilling,

        /// <summary>
        /// The order's service (shipping) address.
        /// </summary>
        Service = OrderShipping,

        /// <summary>
        /// The vendor site's billing address.
        /// </summary>
        VendorBilling = VendorSiteBilling,

        /// <summary>
        /// The vendor site's shipping address.
        /// </summary>
        VendorShipping = VendorSiteShipping,

        /// <summary>
        /// The vendor service company's own (billing) address.
        /// </summary>
        VendorServiceCompany = VendorCompanyBilling,

        /// <summary>
        /// The vendor service company's shipping address.
        /// </summary>
        VendorServiceShipping = VendorCompanyShipping
    }
}
