/*
 * Joins one Asset to one Area by id, backing Asset.AssetAreas, with a navigation property for each
 * side.
 */
using Sydabex.Core.Entity;
using Sydabex.Entities.Companies;

namespace Sydabex.Entities.Assets
{
    public class AssetArea : BaseEntity
    {
        public int AreaId { get; set; }

        public int AssetId { get; set; }

        public virtual Area Area { get; set; }

        public virtual Asset Asset { get; set; }
    }
}
