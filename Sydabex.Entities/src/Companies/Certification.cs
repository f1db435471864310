using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using System;
using System.Collections.Generic;

namespace Sydabex.Entities.Companies
{
    /// <summary>
    /// Represents a Certification entity that holds information of a company certification
    /// </summary>
    public class Certification : BaseEntity
    {
        /// <summary>
        /// Represents the name of the certification
        /// </summary>
        public string CertificationName { get; set; }

        /// <summary>
        /// Represents the initial date this certification is valid
        /// </summary>
        public DateTime InitialDate { get; set; }

        /// <summary>
        /// Represents the date the certification has been authorized
        /// </summary>
        public DateTime CertificationDate { get; set; }

        /// <summary>
        /// Represents the date the cerfitication expires and it is no longer valid for the company
        /// </summary>
        public DateTime ExpirationDate { get; set; }

        /// <summary>
        /// Represents the company id the certification belongs to
        /// </summary>
        public int CompanyId { get; set; }

        /// <summary>
        /// The certification registration number
        /// </summary>
        public string CertificateNumber { get; set; }

        /// <summary>
        /// The name of institution that gave the credential (such as A2LA)
        /// </summary>
        public string CertificationAuthority { get; set; }

        /// <summary>
        /// The standard or scope of the credential
        /// </summary>
        public string CertificationStandard { get; set; }

        /// <summary>
        /// The certification URL
        /// </summary>
        public string CertificateUrl { get; set; }

        /// <summary>
        /// Determines if the certification is visible (useful only for certifications used for company capabilities)
        /// </summary>
        public bool IsPubliclyVisible { get; set; }

        /// <summary>
        /// Determines if the certification applies for all sites
        /// </summary>
        public bool IsForAllSites { get; set; }

        /// <summary>
        /// CompanyId is non-nullable, so every certification belongs to exactly one company.
        /// </summary>
        public virtual Company Company { get; set; }

        /// <summary>
        /// Represents a collection of navigation property of CertificationCapability
        /// </summary>
        public virtual ICollection<CertificationCapability> CertificationCapabilities { get; set; }
    }
}
