using System;
using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Entities.Assets;

namespace Sydabex.Entities.Sites
{
    /// <summary>
    /// Represents a specific workstation or bench within an environment where tools are positioned for calibration.
    /// </summary>
    public class Station : BaseEntity
    {
        /// <summary>
        /// Gets or sets the name of the station (e.g., "SW-1", "NW-4").
        /// </summary>
        public string StationName { get; set; }

        /// <summary>
        /// Free-text description of the station, kept separate from StationName.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the environment this station belongs to.
        /// </summary>
        /// <remarks>
        /// Foreign key reference to the Environment entity. Previously referenced Location entity.
        /// </remarks>
        public int EnvironmentId { get; set; }

        /// <summary>
        /// Gets or sets the environment navigation property.
        /// </summary>
        /// <remarks>
        /// Navigation property for many-to-one relationship to Environment entity.
        /// Each station belongs to exactly one environment.
        /// </remarks>
        public virtual Environment Environment { get; set; }

        /// <summary>
        /// Gets or sets the collection of assets assigned to this station.
        /// </summary>
        /// <remarks>
        /// Navigation property for the collection of assets that are assigned to this station.
        /// </remarks>
        public virtual ICollection<Sydabex.Entities.Assets.Asset> Assets { get; set; }

        /// <summary>
        /// Gets or sets the collection of environmental factors monitored for this station.
        /// </summary>
        /// <remarks>
        /// Navigation property for station-level environmental factor overrides.
        /// Only station-specific setups appear here; room defaults live at the Environment level.
        /// </remarks>
        public virtual ICollection<EnvironmentFactor> EnvironmentFactors { get; set; }
    }
}
