using Sydabex.Core.Entity;
using System.Collections.Generic;

namespace Sydabex.Entities.Companies
{
    /// <summary>
    /// Represents a Classification entity
    /// </summary>
    public class Classification : BaseEntity
    {
        /// <summary>
        /// The classification name
        /// </summary>
        public string ClassificationName { get; set; }

        /// <summary>
        /// The company id the classification belongs
        /// </summary>
        public int CompanyId { get; set; }

        /// <summary>
        /// The collection of navigation property of Area within a Classification
        /// </summary>
        public virtual ICollection<Area> Areas { get; set; }
    }
}
