namespace Sydabex.Mobile.Synchronization.Domain.Models.Sites
{
    using System;

    using Sydabex.Core.Entity;

    /// <summary>
    /// Station
    /// </summary>
    public class Station : BaseEntity
    {
        /// <summary>
        /// Gets or sets the Station Name
        /// </summary>
        public string StationName { get; set; }

        /// <summary>
        /// Gets or sets the Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the Environment Id that this Station is in
        /// </summary>
        public int EnvironmentId { get; set; }
    }
}
