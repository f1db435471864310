namespace Sydabex.Mobile.Synchronization.Domain.Models.Sites
{
    using System;

    using Sydabex.Core.Entity;

    /// <summary>
    /// Environment
    /// </summary>
    public class Environment : BaseEntity
    {
        /// <summary>
        /// Gets or sets the EnvironmentId
        /// </summary>
        public Guid EnvironmentId { get; set; }

        /// <summary>
        /// Gets or sets the Room Number
        /// </summary>
        public string RoomNumber { get; set; }

        /// <summary>
        /// Gets or sets the SiteId
        /// </summary>
        public int SiteId { get; set; }
    }
}
