/*
 * Join row pairing a certification id with a site id, with no navigation properties.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Companies
{
    public class SiteCertification : BaseEntity
    {
        public int CertificationId { get; set; }

        public int SiteId { get; set; }
    }
}
