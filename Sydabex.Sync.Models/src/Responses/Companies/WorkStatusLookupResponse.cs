/*
 * Gives one company a custom label for a WorkStatus value.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Companies
{
    public sealed class WorkStatusLookupResponse : BaseResponse
    {
        public int CompanyId { get; set; }
        public WorkStatus WorkStatus { get; set; }
        public string CustomWorkStatus { get; set; }
    }
}
