/*
 * Holds a variable name string together with an integer company id.
 */
namespace Sydabex.Sync.Models.Responses.Levels
{
    public sealed class ReportVariableResponse : BaseResponse
    {
        public int CompanyId { get; set; }
        public string VariableName { get; set; }
    }
}
