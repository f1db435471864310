namespace Sydabex.Core.Lib.Utils
{
    public static class AssetServiceRecordUtil
    {
        /// <summary>
        /// The certificate of a serviced item carries the item's full number.
        /// </summary>
        public static string CertificateNumber(int vendorCompanyId, int serviceOrderNumber, int orderItemNumber)
        {
            return ServiceOrderUtil.ServiceOrderItemFullNumber(
                vendorCompanyId.ServiceOrderFullNumber(serviceOrderNumber), orderItemNumber);
        }
    }
}
