/*
 * Links one certification to one site by their integer ids.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Companies
{
	public class SiteCertification : BaseEntity
	{
		public int CertificationId { get; set; }

		public int SiteId { get; set; }
	}
}
