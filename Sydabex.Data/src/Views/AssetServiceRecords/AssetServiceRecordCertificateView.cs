/*
 * Query row with the fields needed to issue a service certificate for an asset. These include
 * schedule and segment links, the changes to serial number, tag and user, the forward segment, and
 * the certificate number.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.AssetServiceRecords
{
    public class AssetServiceRecordCertificateView : IQueryView
    {
        public int? ServiceScheduleSegmentId { get; set; }
        public int? ServiceScheduleId { get; set; }
        public int? ScheduleVendorId { get; set; }
        public int CompanyId { get; set; }
        public int AssetId { get; set; }
        public string SerialNumberChange { get; set; }
        public string AssetSerialNumber { get; set; }
        public string AssetTagChange { get; set; }
        public string AssetUserChange { get; set; }
        public int? ForwardSegmentId { get; set; }
        public string CertificateNumber { get; set; }
        public string NextServiceLevel { get; set; }
    }
}
