/*
 * A data holder with a single settable error message text.
 */
namespace Sydabex.Http.Rest
{
    internal class ErrorResponseMessage
    {
        public string Message { get; set; }
        public ErrorResponseMessage()
        {

        }
    }
}
