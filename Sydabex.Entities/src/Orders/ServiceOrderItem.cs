/*
 * Models one line of a service order, tied to an asset service record: service level details,
 * as-found and as-left results, status, totals, audit stamps, pricing and agreement links, and
 * measurement, part and task collections. An item can point back to another item it was made from,
 * and it carries a soft-delete flag. Its methods clear that flag, produce a deletion label, and
 * set or clear the three next-service fields together.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Measurements;
using Sydabex.Entities.Price;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sydabex.Entities.Orders
{
    public class ServiceOrderItem : BaseEntity, IDataVersion, ILogDeleted , ILocallyAdded, IUpdatedOnUtc , ICreatedOnUtc
    {
        #region Properties

        public string ServiceName { get; set; }
        public string ServiceLevel { get; set; }
        public string ServiceLevelCode { get; set; }

        public string NextServiceLevel { get; set; }
        public string NextServiceLevelCode { get; set; }

        public string ServiceType { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentSection { get; set; }
        public ServiceResultStatus? AsFoundResult { get; set; }
        public ServiceResultStatus? AsLeftResult { get; set; }
        public int? AsFoundStandardGroupId { get; set; }
        public int? AsLeftStandardGroupId { get; set; }

        /// <summary>
        /// Service created from which ServiceGroup.
        /// </summary>
        public int? ServiceGroupId { get; set; }

        public DateTime? NextServiceDate { get; set; }

        /// <summary>
        /// Marked Obsolete, so any code that uses it gets a compiler warning; NextServiceDate is a
        /// separate field and is the one the next-service methods update.
        /// </summary>
        [Obsolete]
        public DateTime? ServiceDate { get; set; }

        public int? LabelProviderReportDefinitionId { get; set; }
        public int? CertificateProviderReportDefinitionId { get; set; }

        public string ClientNotes { get; set; }
        public string ServiceComments { get; set; }
        public string PrivateComments { get; set; }

        public ChecklistResultStatus? AsFoundCheck { get; set; }
        public ChecklistResultStatus? AsLeftCheck { get; set; }


        public ServiceResultStatus ResultStatus { get; set; }
        public WorkStatus WorkStatus { get; set; }

        public string CustomWorkStatus { get; set; }

        public int? ChannelCount { get; set; }
        public int? OrderItemNumber { get; set; }

        /// <summary>
        /// Soft-delete flag for ILogDeleted; SetUnDeleted turns it back to false, but no method
        /// here sets it true.
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Both foreign keys are non-nullable ints, so every item belongs to an asset service
        /// record and a service order.
        /// </summary>
        public int AssetServiceRecordId { get; set; }
        public int ServiceOrderId { get; set; }

        /// <summary>
        /// Byte array exposed for IDataVersion; nothing in this class reads or assigns it.
        /// </summary>
        public byte[] DataVersion { get; set; }




        public decimal? ServiceTotal { get; set; }
        public bool OverrideServiceTotal { get; set; }

        public decimal? RepairsTotal { get; set; }
        public bool OverrideRepairsTotal { get; set; }

        public decimal? PartsTotal { get; set; }
        public decimal? PartsTotalBeforeDiscount { get; set; }
        public bool OverridePartsTotal { get; set; }

        public bool IsLimited { get; set; }



        public int? UpdatedById { get; set; }
        public string UpdatedBy { get; set; }


        public DateTime? CheckedOn { get; set; }
        public string CheckedByName { get; set; }
        public int? CheckedById { get; set; }


        public DateTime? CompletedOn { get; set; }
        public string CompletedByName { get; set; }
        public int? CompletedById { get; set; }

        public string DocumentNumberValues { get; set; }

        public DateTime? ReceivedOn { get; set; }
        public DateTime? ReturnedOn { get; set; }

        public int? ReceivedById { get; set; }

        public bool IsLocallyAdded { get; set; }

        public DateTime UpdatedOnUtc { get; set; }

        public DateTime CreatedOnUtc { get; set; }

        public DateTime? LockedOn { get; set; }
        public string LockedByName { get; set; }


        public DateTime? SentOn { get; set; }

        public int? ServicePricingId { get; set; }
        public int? SelectedServicePricingId { get; set; }

        public int? ServiceAgreementId { get; set; }
        public bool IsServiceAgreementPricing { get; set; }
        public int? ServiceAgreementItemId { get; set; }


        public DateTime? CreatedOn { get; set; }
        public int? CreatedById { get; set; }

        public string VendorTag { get; set; }

        /// <summary>
        /// This is the ID of the OriginalOrderItem in case this is OrderItem was created from another ...for instance, as a subcontracted item
        /// </summary>
        /// 
        public int? OriginalOrderItemId { get; set; }

        public string PONumber { get; set; }
        public bool PONumberOverride { get; set; }
        #endregion

        #region Navigation Properties

        public virtual ServiceOrder ServiceOrder { get; set; }

        public virtual AssetServiceRecord AssetServiceRecord { get; set; }

        /// <summary>
        /// Nullable field that denotes that this OrderItem was created from another, for instance, as a subcontracted item
        /// </summary>
        /// 
        public virtual ServiceOrderItem OriginalOrderItem { get; set; }

        /// <summary>
        /// Holds other ServiceOrderItem rows; nothing in this class fills or reads it.
        /// </summary>
        public virtual ICollection<ServiceOrderItem> SubcontractorOrderItems { get; set; }

        public virtual ICollection<ServiceOrderItemPart> ServiceOrderItemParts { get; set; }

        public virtual ICollection<Measurement> Measurements { get; set; }

        public virtual ICollection<MeasurementBatch> MeasurementBatches { get; set; }

        public virtual ICollection<MeasurementCondition> MeasurementConditions { get; set; }

        public virtual ICollection<MeasurementTool> MeasurementTools { get; set; }

        public virtual ICollection<ServiceOrderItemTask> ServiceOrderItemTasks { get; set; }

        public virtual ICollection<ServiceOrderItemStatusHistory> ServiceOrderItemStatusHistoryList { get; set; }

        public virtual ServiceAgreement ServiceAgreement { get; set; }

        #endregion

        #region Virtual Methods

        /// <summary>
        /// Hands the fixed label "ServiceOrderItem" to ComposeDeletionInfo and returns its result
        /// unchanged; the label is a literal, so renaming the class does not change it.
        /// </summary>
        public string GetDeleteInfo()
        {
            return ComposeDeletionInfo("ServiceOrderItem");
        }

        /// <summary>
        /// Clears only IsDeleted; UpdatedOnUtc and the other audit fields stay as they were, so
        /// callers set them if the restore must be recorded.
        /// </summary>
        public void SetUnDeleted()
        {
            IsDeleted = false;
        }

        /// <summary>
        /// Overwrites all three next-service fields at once; any argument may be null, and a null
        /// is stored as given rather than keeping the old value.
        /// </summary>
        public void UpdateNextService(DateTime? nextServiceDate, string nextService, string nextServiceLevelCode)
        {
            NextServiceDate = nextServiceDate;
            NextServiceLevel = nextService;
            NextServiceLevelCode = nextServiceLevelCode;
        }

        /// <summary>
        /// Sets the date, level name and level code to null together, so the item ends up with no
        /// next service rather than a partial one.
        /// </summary>
        public void ResetNextService()
        {
            NextServiceDate = null;
            NextServiceLevel = null;
            NextServiceLevelCode = null;
        }

        #endregion

    }
}
