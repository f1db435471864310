/*
 * Links a client site id to a vendor site id with UTC creation and update times.
 */
using System;

namespace Sydabex.Sync.Models.Responses.Companies
{
    public sealed class ClientVendorSiteResponse : BaseResponse
    {
        public int ClientSiteId { get; set; }
        public int VendorSiteId { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public DateTime CreatedOnUtc { get; set; }
    }
}
