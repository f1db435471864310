/*
 * Holds a string selected value for a parameter at a service level.
 * ClientServiceLevelParameterResponse adds only a client id to this shape.
 */
namespace Sydabex.Sync.Models.Responses.Levels
{
    public sealed class ServiceLevelParameterResponse : BaseResponse
    {
        public int ServiceParameterId { get; set; }
        public int ServiceLevelId { get; set; }
        public string SelectedValue { get; set; }
    }
}
