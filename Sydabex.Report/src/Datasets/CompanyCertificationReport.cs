/*
 * Serializable report row for one company certification: logo image bytes, initial, certification
 * and expiration dates, and the certificate's name, number, authority and standard.
 */
using System;

namespace Sydabex.Report.Datasets
{
    [Serializable]
    public sealed class CompanyCertificationReport
    {
        public byte[] Logo { get; set; }
        public DateTime InitialDate { get; set; }
        public DateTime CertificationDate { get; set; }
        public DateTime ExpirationDate { get; set; }

        public string CertificationName { get; set; }
        public string CertificateNumber { get; set; }
        public string CertificationAuthority { get; set; }
        public string CertificationStandard { get; set; }
    }
}
