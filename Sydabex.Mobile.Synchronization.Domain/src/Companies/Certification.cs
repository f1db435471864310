/*
 * Describes one certification held by a company. It holds name, number, authority, standard and
 * URL, three required dates, and flags for public visibility and IsForAllSites.
 */
using Sydabex.Core.Entity;
using System;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Companies
{
	public class Certification : BaseEntity
	{
		public string CertificationName { get; set; }

		public DateTime InitialDate { get; set; }

		public DateTime CertificationDate { get; set; }

		public DateTime ExpirationDate { get; set; }

		public int CompanyId { get; set; }

		public string CertificateNumber { get; set; }

		public string CertificationAuthority { get; set; }

		public string CertificationStandard { get; set; }

		public string CertificateUrl { get; set; }

		public bool IsPubliclyVisible { get; set; }

		public bool IsForAllSites { get; set; }
	}
}
