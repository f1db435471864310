/*
 * Maps a double input to a double output for a tool range, with a decimal deviation.
 */
namespace Sydabex.Sync.Models.Responses.Sites
{
    public sealed class ToolErrorCorrectionResponse : BaseResponse
    {
        public double Input { get; set; }

        public double Output { get; set; }

        public int ToolRangeId { get; set; }

        public decimal Deviation { get; set; }
    }
}
