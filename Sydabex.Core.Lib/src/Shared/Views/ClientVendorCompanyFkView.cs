/*
 * Pairs a client company id with a vendor company id.
 */
namespace Sydabex.Core.Shared.Views
{
    public class ClientVendorCompanyFkView
    {
        public int ClientCompanyId { get; set; }
        public int VendorCompanyId { get; set; }
    }
}
