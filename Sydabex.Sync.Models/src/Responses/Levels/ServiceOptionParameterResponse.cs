/*
 * Holds a selected value string for one service parameter within one service option.
 */
namespace Sydabex.Sync.Models.Responses.Levels
{
    public sealed class ServiceOptionParameterResponse : BaseResponse
    {
        public int ServiceParameterId { get; set; }
        public int ServiceOptionId { get; set; }
        public string SelectedValue { get; set; }
    }
}
