/*
 * Names a standard group owned by a company given by integer id.
 */
namespace Sydabex.Sync.Models.Responses.Standards
{
    public sealed class StandardGroupResponse : BaseResponse
    {
        public int      CompanyId { get; set; }

        public string   GroupName { get; set; }
    }
}
