/*
 * Returns a Sop type for a company, optionally nested under a parent type.
 */
namespace Sydabex.Sync.Models.Responses.Assets
{
    public sealed class SopTypeResponse : BaseResponse
    {
        public string Title { get; set; }
        public int CompanyId { get; set; }
        public int? ParentSopTypeId { get; set; }
    }
}
