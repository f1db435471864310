/*
 * Wraps an optional active session count and a throttling value, without extending BaseResponse.
 */
namespace Sydabex.Sync.Models.Responses.Commons
{
    public sealed class SessionsResponse
    {
        public int? NumberOfActiveSessions { get; set; }
        public int Throttling { get; set; }


        /// <summary>
        /// Copies both arguments as given; a null count stays null.
        /// </summary>
        public static SessionsResponse Create(int? activeSessions, int throttling)
        {
            return new SessionsResponse
            {
                NumberOfActiveSessions = activeSessions,
                Throttling = throttling,
            };

        }
    }
}
