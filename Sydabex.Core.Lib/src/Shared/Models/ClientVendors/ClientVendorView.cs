/*
 * Links a client company to a vendor company by id, with a sponsored flag for each side.
 */
namespace Sydabex.Core.Shared.Models.ClientVendors
{
    public class ClientVendorView
    {
        public int ClientVendorId { get; set; }
        public int ClientCompanyId { get; set; }
        public int VendorCompanyId { get; set; }
        public bool ClientCompanyIsSponsored { get; set; }
        public bool VendorCompanyIsSponsored { get; set; }
    }
}
