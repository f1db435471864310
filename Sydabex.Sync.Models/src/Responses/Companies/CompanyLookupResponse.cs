/*
 * Holds one lookup value of a given CompanyLookupType for one company id.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Companies
{
    public sealed class CompanyLookupResponse : BaseResponse
    {
        public int CompanyId { get; set; }
        public CompanyLookupType LookupType { get; set; }
        public string Value { get; set; }
    }
}
