/*
 * Holds one certification of a company, linked only by CompanyId with no navigation property,
 * together with its issuing details and three dates.
 */
using Sydabex.Core.Entity;
using System;

namespace Sydabex.Mobile.Reporting.Domain.Models.Companies
{
    /// <summary>
    /// A certification held by a company.
    /// </summary>
    public class Certification : BaseEntity
    {
        public int CompanyId { get; set; }

        public string CertificationName { get; set; }

        public string CertificateNumber { get; set; }

        public string CertificationAuthority { get; set; }

        public string CertificationStandard { get; set; }

        /// <summary>
        /// All three dates are non-nullable DateTime, so an unset date reads as DateTime.MinValue,
        /// not null.
        /// </summary>
        public DateTime InitialDate { get; set; }

        public DateTime CertificationDate { get; set; }

        public DateTime ExpirationDate { get; set; }
    }
}
