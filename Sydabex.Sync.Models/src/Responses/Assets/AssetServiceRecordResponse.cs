/*
 * Returns one service record for an asset. It carries order and item numbers, a certificate
 * number, overall, as-found and as-left results, service and due dates, asset identity values with
 * their Change counterparts, provider contact text, current and next service levels, charges, and
 * schedule and segment names.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Assets
{
    public sealed class AssetServiceRecordResponse : BaseResponse
    {
        public int? ServiceOrderNumber { get; set; }
        public string CustomOrderNumber { get; set; }
        public int? OrderItemNumber { get; set; }
        public string CertificateNumber { get; set; }
        /// <summary>
        /// All three results are non-nullable enums, so an unset result reads as the enum's zero
        /// value, never null.
        /// </summary>
        public AssetServiceResultStatus ResultStatus { get; set; }
        public AssetServiceResultStatus AsFoundResult { get; set; }
        public AssetServiceResultStatus AsLeftResult { get; set; }
        public DateTime? ServiceDate { get; set; }
        public string SerialNumber { get; set; }
        public string AssetTag { get; set; }
        public string AssetUser { get; set; }
        /// <summary>
        /// Each Change field is a separate string beside the current value, and the class neither
        /// compares nor applies them.
        /// </summary>
        public string AssetTagChange { get; set; }
        public string AssetUserChange { get; set; }
        public string ServiceNotes { get; set; }
        public string SerialNumberChange { get; set; }
        public string ProviderTechnician { get; set; }
        public string ProviderPhone { get; set; }
        public string ProviderCompany { get; set; }
        /// <summary>
        /// ForwardNextService sits next to the nullable ForwardSegmentId, and nothing here requires
        /// the id to be set when the flag is true.
        /// </summary>
        public bool ForwardNextService { get; set; }
        public int? ForwardSegmentId { get; set; }
        public DateTime? DueDate { get; set; }
        public DateTime? NextServiceDate { get; set; }
        public string ServiceLevel { get; set; }
        public string ServiceLevelCode { get; set; }
        public string NextServiceLevel { get; set; }
        public string NextServiceLevelCode { get; set; }
        public string AssetName { get; set; }
        public string AssetDescription { get; set; }
        public decimal? PartsCharge { get; set; }
        public decimal? PartsChargeBeforeDiscount { get; set; }
        public decimal? ServiceCharge { get; set; }
        public decimal? RepairsCharge { get; set; }
        public string SegmentName { get; set; }
        public string ScheduleName { get; set; }
        public int? ServiceScheduleSegmentId { get; set; }
        public int AssetId { get; set; }
        /// <summary>
        /// DataVersion is an opaque byte array carried with the record.
        /// </summary>
        public byte[] DataVersion { get; set; }
    }
}
