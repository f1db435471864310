/*
 * Certification describes one credential held by a company. It stores the name, number, authority,
 * standard, a URL and three dates, plus flags for public visibility and for covering all sites.
 */
namespace MeasurementCommon.Domain.Models.Certification
{
    using System;
    using Sydabex.Core.Entities;

    public class Certification : BaseMeasurementCommonEntity<int>
    {
        public string CertificationName { get; set; }
        /// <summary>
        /// The three dates are non-nullable, so each holds DateTime.MinValue until assigned.
        /// Nothing here checks that ExpirationDate falls after CertificationDate.
        /// </summary>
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
