/*
 * Represents one asset's line on a service order: service level and next-service plan, as-found
 * and as-left results, work status, pricing totals with override flags, completion and checking
 * stamps, and a deleted flag. Each item ties a ServiceOrder to an AssetServiceRecord and owns its
 * ServiceOrderItemTasks, and it may point to an OriginalOrderItem of the same type. The two
 * methods change state in groups: the next-service details together, and the deleted flag back to
 * false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;

namespace ServiceOrderCommon.Domain.Models.Orders
{
    public class ServiceOrderItem : BaseServiceOrderCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, IRowVersion, ILogMetadata, IDeleted
    {
        public string ClientNotes { get; set; }
        public string NextServiceLevel { get; set; }
        public string NextServiceLevelCode { get; set; }
        public string ServiceComments { get; set; }
        public string PrivateComments { get; set; }
        public string ServiceLevel { get; set; }
        public string ServiceLevelCode { get; set; }
        public string ServiceType { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentNumberValues { get; set; }
        public string DocumentSection { get; set; }
        public string DocumentSectionValues { get; set; }
        /// <summary>
        /// The as-found and as-left results and checks are nullable, so each can stay unset, while
        /// ResultStatus always holds a value.
        /// </summary>
        public ServiceResultStatus? AsFoundResult { get; set; }
        public ServiceResultStatus? AsLeftResult { get; set; }
        public ChecklistResultStatus? AsFoundCheck { get; set; }
        public ChecklistResultStatus? AsLeftCheck { get; set; }

        public ServiceResultStatus ResultStatus { get; set; }

        public WorkStatus WorkStatus { get; set; }

        public string CustomWorkStatus { get; set; }
        public int? AsFoundStandardGroupId { get; set; }
        public int? AsLeftStandardGroupId { get; set; }
        public int? ChannelCount { get; set; }
        public int? ServiceGroupId { get; set; }
        public int? OrderItemNumber { get; set; }

        /// <summary>
        /// Both keys are non-nullable ints, so every item carries an asset service record id and an
        /// order id, unlike the optional group id and item number above.
        /// </summary>
        public int AssetServiceRecordId { get; set; }
        public int ServiceOrderId { get; set; }

        public decimal? ServiceTotal { get; set; }
        public bool OverrideServiceTotal { get; set; }
        public decimal? RepairsTotal { get; set; }
        public bool OverrideRepairsTotal { get; set; }
        public decimal? PartsTotal { get; set; }
        public decimal? PartsTotalBeforeDiscount { get; set; }
        public bool OverridePartsTotal { get; set; }

        public bool IsLimited { get; set; }
        /// <summary>
        /// Id of another item this one refers to, with OriginalOrderItem as its navigation.
        /// </summary>
        public int? OriginalOrderItemId { get; set; }

        public int? UpdatedById { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime? CheckedOn { get; set; }

        public string CheckedByName { get; set; }
        public int? CheckedById { get; set; }
        public DateTime? CompletedOn { get; set; }
        public DateTime? NextServiceDate { get; set; }
        public string CompletedByName { get; set; }
        public int? CompletedById { get; set; }
        public bool IsDeleted { get; set; }

        public int? ServicePricingId { get; set; }
        public int? SelectedServicePricingId { get; set; }

        public int? ServiceAgreementId { get; set; }
        public int? ServiceAgreementItemId { get; set; }
        public bool IsServiceAgreementPricing { get; set; }

        public string PONumber { get; set; }
        public bool PONumberOverride { get; set; }
        public DateTime? CreatedOn { get; set; }
        public int? CreatedById { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public byte[] DataVersion { get; set; }
        public string VendorTag { get; set; }

        /// <summary>
        /// Lets a segment's technician replace a completer already set on the item; not stored.
        /// </summary>
        public bool IgnoreTaskThreshold { get; set; }

        public string GetMetadata()
        {
            // Joins item number, order id and asset record id with pipes, e.g. 3|120|45; a null
            // OrderItemNumber leaves the first segment empty, as in |120|45.
            return string.Format("{0}|{1}|{2}", OrderItemNumber, ServiceOrderId, AssetServiceRecordId);
        }

        public virtual ServiceOrder ServiceOrder { get; set; }
        public virtual ServiceGroup ServiceGroup { get; set; }
        public virtual AssetServiceRecord AssetServiceRecord { get; set; }
        public virtual ServiceOrderItem OriginalOrderItem { get; set; }
        public virtual ICollection<ServiceOrderItemTask> ServiceOrderItemTasks { get; set; }

        // Essential public methods
        public void UpdateNextService(DateTime? nextServiceDate, string nextService, string nextServiceLevelCode)
        {
            // All three next-service values are replaced together, so passing null for any of them
            // clears it rather than keeping the old value.
            NextServiceDate = nextServiceDate;
            NextServiceLevel = nextService;
            NextServiceLevelCode = nextServiceLevelCode;
        }

        public void SetNotDeleted()
        {
            // Clears the deleted flag and touches no other field.
            IsDeleted = false;
        }
    }
}
