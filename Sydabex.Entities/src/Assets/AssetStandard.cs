/*
 * Join entity linking one asset to one standard by their ids, with navigation properties to both.
 */
using Sydabex.Core.Entity;
using Sydabex.Entities.Standards;

namespace Sydabex.Entities.Assets
{
    public class AssetStandard : BaseEntity
    {
        public int AssetId { get; set; }
        public int StandardId { get; set; }
        public virtual Asset Asset { get; set; }
        public virtual Standard Standard { get; set; }
    }
}
