/*
 * Names a classification owned by one company id.
 */
namespace Sydabex.Sync.Models.Responses.Companies
{
    public sealed class ClassificationResponse : BaseResponse
    {
        public string ClassificationName { get; set; }
        public int CompanyId { get; set; }
    }
}
