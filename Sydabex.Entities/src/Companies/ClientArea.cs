using Sydabex.Core.Entities;
using System;

namespace Sydabex.Entities.Companies
{
    /// <summary>
    /// Represents a client area
    /// </summary>
    public class ClientArea : Core.Entity.BaseEntity, IUpdatedOnUtc, ICreatedOnUtc
    {
        public int AreaId { get; set; }
        /// <summary>
        /// Points to a ClientVendor relation (see the Client navigation), not directly to a
        /// company.
        /// </summary>
        public int ClientId { get; set; }        
        /// <summary>
        /// Timestamps required by the IUpdatedOnUtc and ICreatedOnUtc interfaces.
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }
        public DateTime CreatedOnUtc { get; set; }

        /// <summary>
        /// Represent the navigation property for the area
        /// </summary>
        public virtual Area Area { get; set; }

        /// <summary>
        /// Represent the navigation property for the client
        /// </summary>
        public virtual ClientVendor Client { get; set; }
    }
}
