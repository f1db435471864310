/*
 * Links a system asset to a component asset, with a flag for servicing them together and UTC
 * creation and update times.
 */
using System;

namespace Sydabex.Sync.Models.Responses.Assets
{
    public sealed class AssetSystemComponentResponse : BaseResponse
    {
        public int AssetSystemId { get; set; }
        public int AssetComponentId { get; set; }
        public bool IsServiceTogether { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
    }
}
