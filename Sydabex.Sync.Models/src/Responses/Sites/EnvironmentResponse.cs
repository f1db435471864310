/*
 * Names a room in a site; its Guid EnvironmentId is a separate value from the inherited int Id.
 */
using System;

namespace Sydabex.Sync.Models.Responses.Sites
{
    public sealed class EnvironmentResponse : BaseResponse
    {
        public Guid EnvironmentId { get; set; }

        public string RoomNumber { get; set; }

        public int SiteId { get; set; }
    }
}
