using System;
using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Entities.Assets;

namespace Sydabex.Entities.Sites
{
    /// <summary>
    /// Represents an environmental area within a service call site.
    /// Each site can have multiple environments (rooms) such as 'Room A', 'Room B', etc.
    /// Environments can contain multiple workstations where tools are positioned for calibration.
    /// </summary>
    /// <remarks>
    /// Based on analysis of the legacy system:
    /// - Maps to LOCATION table where location is a room/area
    /// - Contains environmental conditions monitoring (temperature, humidity, pressure)
    /// - Essential for metrology labs where conditions affect measurement accuracy
    /// </remarks>
    public class Environment : BaseEntity
    {
        /// <summary>
        /// Gets or sets the unique identifier for the environment.
        /// </summary>
        /// <remarks>
        /// Used to identify the environment area (room) within a site.
        /// Maps to LOCATION.LOCATION_UID in legacy system.
        /// </remarks>
        public Guid EnvironmentId { get; set; }

        /// <summary>
        /// Gets or sets the room number or designation for the environment.
        /// </summary>
        /// <remarks>
        /// Optional field for mapping to external facility systems.
        /// Examples: "Room 101", "Lab A", "Clean Room".
        /// May be used for integration with building management systems.
        /// </remarks>
        public string RoomNumber { get; set; }

        /// <summary>
        /// Gets or sets the site ID that this environment belongs to.
        /// </summary>
        /// <remarks>
        /// Foreign key reference to the Site entity.
        /// Each environment must belong to exactly one site.
        /// </remarks>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets or sets the navigation property to the parent site.
        /// </summary>
        /// <remarks>
        /// Navigation property for one-to-many relationship from Site to Environments.
        /// </remarks>
        public virtual Site Site { get; set; }

        /// <summary>
        /// Gets or sets the collection of workstations within this environment.
        /// </summary>
        /// <remarks>
        /// Navigation property for one-to-many relationship to Stations.
        /// Each environment can contain multiple workstations where tools are positioned.
        /// Maps to relationship with TOOL_LOCATION_MAP in legacy system.
        /// </remarks>
        public virtual ICollection<Station> Stations { get; set; }

        /// <summary>
        /// Gets or sets the collection of assets currently at this environment.
        /// </summary>
        /// <remarks>
        /// Navigation property tracking which assets are physically located in this environment.
        /// Each asset has a CurrentEnvironmentLocationId that references this environment when present.
        /// </remarks>
        public virtual ICollection<Sydabex.Entities.Assets.Asset> Assets { get; set; }

        /// <summary>
        /// Gets or sets the collection of environmental factors monitored for this environment.
        /// </summary>
        /// <remarks>
        /// Navigation property for one-to-many relationship to EnvironmentFactors.
        /// Each environment can monitor multiple environmental conditions (temperature, humidity, pressure, etc.).
        /// Based on legacy ENV_FACTOR table analysis.
        /// </remarks>
        public virtual ICollection<EnvironmentFactor> EnvironmentFactors { get; set; }
    }
}
