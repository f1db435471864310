/*
 * Returns a named asset pool that belongs to a company, with optional check-in and check-out Sop
 * ids.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Assets
{
    public sealed class AssetPoolResponse : BaseResponse
    {
        public string Name { get; set; }
        public int CompanyId { get; set; }
        public int? CheckinSopId { get; set; }
        public int? CheckoutSopId { get; set; }
    }
}
