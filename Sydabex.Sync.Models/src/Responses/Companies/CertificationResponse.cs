/*
 * Holds one company certification with its dates, number, authority, standard and link, plus
 * visibility and all-sites flags.
 */
using System;

namespace Sydabex.Sync.Models.Responses.Companies
{
    public sealed class CertificationResponse : BaseResponse
    {
        public string CertificationName { get; set; }
        /// <summary>
        /// The three dates are non-nullable, so an unset one reads as DateTime.MinValue; nothing
        /// here puts them in order.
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
