using System;
using Sydabex.Core.Entities;
using Sydabex.Entities.Sites;

namespace Sydabex.Entities.Companies
{
    /// <summary>
    /// ClientVendorSite Entity. This is a mapping entity between client and Vendor site.
    /// This is used to security and communication with each other.
    /// </summary>
    public class ClientVendorSite : Core.Entity.BaseEntity, IUpdatedOnUtc, ICreatedOnUtc
    {
        /// <summary>
        /// Pairs one client site with one vendor site, and both ids are required.
        /// </summary>
        public int ClientSiteId { get; set; }
        public int VendorSiteId { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public virtual Site ClientSite { get; set; }
        public virtual Site VendorSite { get; set; }

        /// <summary>
        /// Sets only the two site ids. UpdatedOnUtc and CreatedOnUtc stay at DateTime.MinValue in
        /// the returned object.
        /// </summary>
        public static ClientVendorSite Create(int clientSiteId, int vendorSiteId) => new ClientVendorSite { ClientSiteId = clientSiteId, VendorSiteId = vendorSiteId };
    }
}
