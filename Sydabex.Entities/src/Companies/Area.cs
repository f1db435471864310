using Sydabex.Core.Entity;
using Sydabex.Entities.Assets;
using System.Collections.Generic;

namespace Sydabex.Entities.Companies
{
    /// <summary>
    /// Represents an Area within a Classification entity that belongs to a Vendor defining an area for assets within a client
    /// </summary>
    public class Area : BaseEntity
    {
        /// <summary>
        /// Represents the name of the area
        /// </summary>
        public string AreaName { get; set; }

        /// <summary>
        /// The foreign key relationship to the classification
        /// </summary>
        public int ClassificationId { get; set; }

        /// <summary>
        /// The related classification navigation property
        /// </summary>
        public virtual Classification Classification { get; set; }

        /// <summary>
        /// The list of asset areas
        /// </summary>
        public virtual ICollection<AssetArea> AssetAreas { get; set; }

        /// <summary>
        /// Self referencing collection
        /// </summary>
        public virtual ICollection<Area> Children { get; set; }

        /// <summary>
        /// Client links for this area. Each ClientArea pairs one AreaId with one ClientId, so an
        /// area can be assigned to many clients.
        /// </summary>
        public virtual ICollection<ClientArea> ClientAreas { get; set; }
    }
}
