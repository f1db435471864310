/*
 * Describes one company certification: its name, number, authority and standard, with three dates.
 * The dates are non-nullable DateTime, so an unset one reads as DateTime.MinValue rather than
 * null.
 */
using System;

namespace Sydabex.Mobile.Reporting.Storage.Views
{
    public sealed class CompanyCertificationReportView : Sydabex.Database.Interfaces.IQueryView
    {
        public int CertificationId { get; set; }
        public DateTime InitialDate { get; set; }
        public DateTime CertificationDate { get; set; }
        public DateTime ExpirationDate { get; set; }
        public string CertificationName { get; set; }
        public string CertificateNumber { get; set; }
        public string CertificationAuthority { get; set; }
        public string CertificationStandard { get; set; }
    }
}
