/*
 * Links a system asset to a component asset, with a flag for servicing them together and created
 * and updated UTC times.
 */
using System;

namespace Sydabex.Sync.Models.Put.Assets
{
    public sealed class AssetSystemComponent : PutBase
    {
        public int AssetSystemId { get; set; }
        public int AssetComponentId { get; set; }
        public bool IsServiceTogether { get; set; }

        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
    }
}
