/*
 * Represents one line of a service order for writing. It holds the current and next service level,
 * as-found and as-left results, work status, per-item totals with override flags, pricing and
 * agreement ids, and the names and ids of whoever checked, completed or locked it. It refers to
 * its order and to an asset service record by integer id and holds data only.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Put.Orders
{
    public sealed class ServiceOrderItem : PutBase
    {
        public string ServiceName { get; set; }
        public string ServiceLevel { get; set; }
        public string ServiceLevelCode { get; set; }
        public string NextServiceLevel { get; set; }
        public string NextServiceLevelCode { get; set; }
        public string ServiceType { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentNumberValues { get; set; }
        public string DocumentSection { get; set; }
        public int? AsFoundStandardGroupId { get; set; }
        public int? AsLeftStandardGroupId { get; set; }
        public int? ServiceGroupId { get; set; }
        public int? LabelProviderReportDefinitionId { get; set; }
        public int? CertificateProviderReportDefinitionId { get; set; }
        public string ClientNotes { get; set; }
        public string ServiceComments { get; set; }
        public string PrivateComments { get; set; }
        /// <summary>
        /// As-found and as-left results and checks are nullable, so each can be null. ResultStatus
        /// and WorkStatus are non-nullable and default to their enum's zero value.
        /// </summary>
        public ServiceResultStatus? AsFoundResult { get; set; }
        public ServiceResultStatus? AsLeftResult { get; set; }
        public ChecklistResultStatus? AsFoundCheck { get; set; }
        public ChecklistResultStatus? AsLeftCheck { get; set; }
        public ServiceResultStatus ResultStatus { get; set; }
        public WorkStatus WorkStatus { get; set; }
        public string CustomWorkStatus { get; set; }
        public int? ChannelCount { get; set; }
        public int? OrderItemNumber { get; set; }
        /// <summary>
        /// AssetServiceRecordId and ServiceOrderId are non-nullable, so an item created without
        /// them carries 0 for both.
        /// </summary>
        public int AssetServiceRecordId { get; set; }
        public int ServiceOrderId { get; set; }
        /// <summary>
        /// Each total is paired with an Override flag. The flags are plain booleans and change
        /// nothing within this class.
        /// </summary>
        public decimal? ServiceTotal { get; set; }
        public bool OverrideServiceTotal { get; set; }
        public decimal? RepairsTotal { get; set; }
        public bool OverrideRepairsTotal { get; set; }
        public decimal? PartsTotal { get; set; }
        /// <summary>
        /// PartsTotalBeforeDiscount is stored next to PartsTotal, not derived from it, so the two
        /// are set independently.
        /// </summary>
        public decimal? PartsTotalBeforeDiscount { get; set; }
        public bool OverridePartsTotal { get; set; }
        public string PONumber { get; set; }
        public bool PONumberOverride { get; set; }
        public bool IsLimited { get; set; }
        public int? UpdatedById { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime? CheckedOn { get; set; }
        public string CheckedByName { get; set; }
        public int? CheckedById { get; set; }
        public DateTime? CompletedOn { get; set; }
        public string CompletedByName { get; set; }
        public int? CompletedById { get; set; }
        public DateTime? LockedOn { get; set; }
        public string LockedByName { get; set; }
        public DateTime? SentOn { get; set; }
        public DateTime? ReceivedOn { get; set; }
        public DateTime? ReturnedOn { get; set; }
        public DateTime? BackOn { get; set; }
        /// <summary>
        /// ServicePricingId and SelectedServicePricingId are separate nullable ids, so either can
        /// be null and they can hold different values.
        /// </summary>
        public int? ServicePricingId { get; set; }
        public int? SelectedServicePricingId { get; set; }
        public bool IsServiceAgreementPricing { get; set; }
        public DateTime? CreatedOn { get; set; }
        public int? CreatedById { get; set; }
        public int? ServiceAgreementId { get; set; }
        public int? ServiceAgreementItemId { get; set; }
        public string VendorTag { get; set; }
    }
}
