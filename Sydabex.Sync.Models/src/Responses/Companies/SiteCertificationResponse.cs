/*
 * Links one certification id to one site id.
 */
namespace Sydabex.Sync.Models.Responses.Companies
{
    public sealed class SiteCertificationResponse : BaseResponse
    {
        public int CertificationId { get; set; }
        public int SiteId { get; set; }
    }
}
