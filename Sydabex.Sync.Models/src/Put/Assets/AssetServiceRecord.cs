/*
 * Carries an asset service record in the Put namespace with the same properties as the post model
 * of that name, except that it has no DataVersion or UpdatedOnUtc and derives from PutBase without
 * declaring IVersionable or IUpdatedOnUtc. The two property lists are kept in step by hand, so a
 * property added to one is not added to the other.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Put.Assets
{
    public sealed class AssetServiceRecord : PutBase
    {
        public int? ServiceOrderNumber { get; set; }

        public string CustomOrderNumber { get; set; }

        public int? OrderItemNumber { get; set; }

        public string CertificateNumber { get; set; }

        /// <summary>
        /// The three result statuses are non-nullable AssetServiceResultStatus values that start at
        /// the enum's zero value.
        /// </summary>
        public AssetServiceResultStatus ResultStatus { get; set; }

        public AssetServiceResultStatus AsFoundResult { get; set; }

        public AssetServiceResultStatus AsLeftResult { get; set; }

        public DateTime? ServiceDate { get; set; }

        public string SerialNumber { get; set; }

        public string AssetTag { get; set; }

        public string AssetUser { get; set; }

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

        /// <summary>
        /// ServiceScheduleSegmentId is nullable, while AssetId below is non-nullable and reads 0
        /// when unset.
        /// </summary>
        public int? ServiceScheduleSegmentId { get; set; }

        /*navigational*/
        public int AssetId { get; set; }
    }
}
