/*
 * Defines a standard with a title, subtitle, flags and row-version bytes, owned by one standard
 * group. It collects its specifications and the asset and product join rows that link it to assets
 * and products.
 */
using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Commons;

namespace Sydabex.Entities.Standards
{
    /// <summary>
    /// Concrete entity standard.
    /// </summary>
    public class Standard : BaseEntity
    {
        public string StandardTitle { get; set; }

        /// <summary>
        /// Required key to the owning group. The StandardGroup navigation follows it.
        /// </summary>
        public int StandardGroupId { get; set; }

        public string StandardSubtitle { get; set; }

        public bool AssetRelated { get; set; }

        public byte[] DataVersion { get; set; }

        public bool ApplyForce { get; set; }
        public bool ApplyFit { get; set; }

        // Navigation properties
        public virtual StandardGroup StandardGroup { get; set; }

        public virtual ICollection<Specification> Specifications { get; set; }

        public virtual ICollection<AssetStandard> AssetStandards { get; set; }

        /// <summary>
        /// ProductStandard rows pairing this standard with products. AssetStandards does the same
        /// for assets.
        /// </summary>
        public virtual ICollection<ProductStandard> ProductStandards { get; set; }
    }

}
