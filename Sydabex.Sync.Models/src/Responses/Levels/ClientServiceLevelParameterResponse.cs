/*
 * Holds one client's selected parameter value as three integer ids and a string. Its shape is
 * ServiceLevelParameterResponse plus ClientId.
 */
namespace Sydabex.Sync.Models.Responses.Levels
{
    public sealed class ClientServiceLevelParameterResponse : BaseResponse
    {
        public int ServiceParameterId { get; set; }
        public int ServiceLevelId { get; set; }
        public int ClientId { get; set; }
        public string SelectedValue { get; set; }
    }
}
