/*
 * SiteCertification is a link row pairing one certification id with one site id, with no
 * navigation properties.
 */
namespace MeasurementCommon.Domain.Models.Certification
{
    using Sydabex.Core.Entities;

    public class SiteCertification : BaseMeasurementCommonEntity<int>
    {
        public int CertificationId { get; set; }
        public int SiteId { get; set; }
    }
}
