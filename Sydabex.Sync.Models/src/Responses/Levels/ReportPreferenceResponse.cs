/*
 * Holds three optional integer ids. Any of them may be null, so a preference can leave out the
 * level, the report or the client.
 */
namespace Sydabex.Sync.Models.Responses.Levels
{
    public sealed class ReportPreferenceResponse : BaseResponse
    {
        public int? ServiceLevelId { get; set; }
        public int? ReportDefinitionId { get; set; }
        public int? ClientId { get; set; }
    }
}
