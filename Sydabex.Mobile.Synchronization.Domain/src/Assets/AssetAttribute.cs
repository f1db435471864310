/*
 * Stores one attribute value for an asset as a string, keyed by asset and attribute ids.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Assets
{
    public class AssetAttribute : BaseEntity
    {
        public int AssetId { get; set; }

        public int AttributeId { get; set; }

        public string Value { get; set; }
    }
}
