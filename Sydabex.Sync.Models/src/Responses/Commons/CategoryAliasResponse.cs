/*
 * Maps an alias and a hidden flag to one category within one company.
 */
namespace Sydabex.Sync.Models.Responses.Commons
{
    public sealed class CategoryAliasResponse : BaseResponse
    {
        public int CategoryId { get; set; }
        public int CompanyId { get; set; }
        public string Alias { get; set; }
        public bool IsHidden { get; set; }
    }
}
