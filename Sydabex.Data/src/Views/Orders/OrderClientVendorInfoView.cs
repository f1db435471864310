/*
 * Describes an order's client and vendor from the viewpoint of CompanyId.
 */
namespace Sydabex.Data.Views.Orders
{
    public class OrderClientVendorInfoView
    {
        public int CompanyId { get; set; }

        public int ClientCompanyId { get; set; }

        public int VendorCompanyId { get; set; }

        public int? ClientSiteId { get; set; }

        public int? VendorSiteId { get; set; }

        public bool IsInternal { get; set; }

        /// <summary>
        /// Example: CompanyId 7, client 7 and vendor 9 give AsClient true and AsProvider false;
        /// when all three ids match, both are true.
        /// </summary>
        public bool AsClient => ClientCompanyId == CompanyId;

        public bool AsProvider => VendorCompanyId == CompanyId;
    }
}
