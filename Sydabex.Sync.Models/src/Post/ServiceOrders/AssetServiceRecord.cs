/*
 * Carries a service record for one asset: order and certificate numbers, result statuses, dates,
 * serial, tag and user values with their change fields, provider contact, service levels, charges
 * and schedule segment, plus a version array and a UTC update time. The Put model of the same name
 * repeats these properties but has no version or update fields.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Post.ServiceOrders
{
    public sealed class AssetServiceRecord : PostBase, IVersionable, Core.Entities.IUpdatedOnUtc
    {
        public int? ServiceOrderNumber { get; set; }

        public string CustomOrderNumber { get; set; }

        public int? OrderItemNumber { get; set; }

        public string CertificateNumber { get; set; }

        public AssetServiceResultStatus ResultStatus { get; set; }

        /// <summary>
        /// AsFoundResult and AsLeftResult use the same AssetServiceResultStatus enum as
        /// ResultStatus; all three are non-nullable and start at the enum's zero value.
        /// </summary>
        public AssetServiceResultStatus AsFoundResult { get; set; }

        public AssetServiceResultStatus AsLeftResult { get; set; }

        public DateTime? ServiceDate { get; set; }

        public string SerialNumber { get; set; }

        public string AssetTag { get; set; }

        public string AssetUser { get; set; }

        /// <summary>
        /// AssetTagChange, AssetUserChange and SerialNumberChange are strings separate from
        /// AssetTag, AssetUser and SerialNumber, and this class does not apply them.
        /// </summary>
        public string AssetTagChange { get; set; }

        public string AssetUserChange { get; set; }

        public string ServiceNotes { get; set; }

        public string SerialNumberChange { get; set; }

        public DateTime? DueDate { get; set; }

        public DateTime? NextServiceDate { get; set; }

        public string ProviderTechnician { get; set; }

        public string ProviderPhone { get; set; }

        public string ProviderCompany { get; set; }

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

        /*navigational*/
        public int AssetId { get; set; }

        /*general*/
        public byte[] DataVersion { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
    }
}
