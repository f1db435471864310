namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Address row kind in report data, numbered as the report's AddressType.
    /// </summary>
    public enum ReportAddressType
    {
        OrderBillingAddress = 0,
        OrderShippingAddress = 1,
        VendorSiteBillingAddress = 2,
        VendorSiteShippingAddress = 3,
        VendorCompanyBillingAddress = 4,
        VendorCompanyShippingAddress = 5
    }
}
