/*
 * Collects what label and certificate output needs for an order item: document reference, optional
 * report definition ids for certificate and label providers, order and record ids, sponsorship and
 * subcontracting flags, and the order's key dates.
 */
using System;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Orders.Items
{
    public sealed class FulfilmentLabelsReportsView : IQueryView
    {
        public string DocumentNumber { get; set; }

        public string DocumentSection { get; set; }

        public int? CertificateProviderReportDefinitionId { get; set; }

        public int? LabelProviderReportDefinitionId { get; set; }

        public int AssetServiceRecordId { get; set; }

        public int ClientVendorId { get; set; }

        public bool EnableOneTimeService { get; set; }

        public int ServiceOrderId { get; set; }

        public bool IsSubcontractorItems { get; set; }

        public bool IsSponsored { get; set; }

        /// <summary>
        /// Nullable, like the other dates here, so a missing date is null rather than
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? NextServiceDate { get; set; }

        public string NextServiceLevel { get; set; }

        public Guid ServiceOrderGuid { get; set; }

        public DateTime? CompletedOn { get; set; }

        public DateTime? ReceivedDate { get; set; }

        public DateTime? DueDate { get; set; }

        public string DocumentNumberValues { get; set; }
    }
}
