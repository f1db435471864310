/*
 * Holds one string value for a report variable under a report definition, both given as integer
 * ids.
 */
namespace Sydabex.Sync.Models.Responses.Levels
{
    public sealed class ReportVariableValueResponse : BaseResponse
    {
        public string VariableValue { get; set; }
        public int ReportVariableId { get; set; }
        public int ReportDefinitionId { get; set; }
    }
}
