/*
 * Base for the sync response types, giving each an integer Id.
 */
namespace Sydabex.Sync.Models.Responses
{
    public class BaseResponse
    {
        public int Id { get; set; }
    }
}
