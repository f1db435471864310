using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Helpers;
using Sydabex.Core.Entity;using Sydabex.Database.Interfaces;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;


using MsAsset = Sydabex.Mobile.Synchronization.Domain.Models.Assets.Asset;
using MsAssetServiceRecord = Sydabex.Mobile.Synchronization.Domain.Models.Assets.AssetServiceRecord;
using MsTool = Sydabex.Mobile.Synchronization.Domain.Models.Assets.Tool;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Orders
{
    /// <summary>
    /// Class ServiceOrderItem
    /// </summary>
    public class ServiceOrderItem : BaseEntity, IDataVersion, ILogDeleted,  ILocallyAdded
    {
        /// <summary>
        /// Gets or sets the name of the service.
        /// </summary>
        /// <value>The name of the service.</value>
        public string ServiceName { get; set; }

        /// <summary>
        /// Gets or sets the service level.
        /// </summary>
        /// <value>The service level.</value>
        public string ServiceLevel { get; set; }

        /// <summary>
        /// Gets or sets the service level code
        /// </summary>
        public string ServiceLevelCode { get; set; }

        /// <summary>
        /// Gets or sets the next service level
        /// </summary>
        public string NextServiceLevel { get; set; }

        /// <summary>
        /// Gets or sets the next service level code
        /// </summary>
        public string NextServiceLevelCode { get; set; }

        /// <summary>
        /// Gets or sets the type of the service.
        /// </summary>
        /// <value>The type of the service.</value>
        public string ServiceType { get; set; }

        /// <summary>
        /// Gets or sets the document number.
        /// </summary>
        /// <value>The document number.</value>
        public string DocumentNumber { get; set; }

        /// <summary>
        /// Gets or sets the document number values.
        /// </summary>
        /// <value>The document number values.</value>
        public string DocumentNumberValues { get; set; }

        /// <summary>
        /// Gets or sets the document section.
        /// </summary>
        /// <value>The document section.</value>
        public string DocumentSection { get; set; }

        /// <summary>
        /// Gets or sets the as found result.
        /// </summary>
        /// <value>The as found result.</value>
        public ServiceResultStatus? AsFoundResult { get; set; }

        /// <summary>
        /// Gets or sets the as left result.
        /// </summary>
        /// <value>The as left result.</value>
        public ServiceResultStatus? AsLeftResult { get; set; }

        /// <summary>
        /// Gets or sets the as found standard group identifier.
        /// </summary>
        /// <value>The as found standard group identifier.</value>
        public int? AsFoundStandardGroupId { get; set; }

        /// <summary>
        /// Gets or sets the as left standard group identifier.
        /// </summary>
        /// <value>The as left standard group identifier.</value>
        public int? AsLeftStandardGroupId { get; set; }

        /// <summary>
        /// Gets or sets the service group identifier.
        /// </summary>
        /// <value>The service group identifier.</value>
        public int? ServiceGroupId { get; set; }

        /// <summary>
        /// Gets or sets the next service date.
        /// </summary>
        /// <value>The next service date.</value>
        [Obsolete]
        public DateTime? NextServiceDate { get; set; }

        /// <summary>
        /// Gets or sets the service date.
        /// </summary>
        /// <value>The service date.</value>
        [Obsolete]
        public DateTime? ServiceDate { get; set; }

        /// <summary>
        /// Gets or sets the label provider report definition identifier.
        /// </summary>
        /// <value>The label provider report definition identifier.</value>
        public int? LabelProviderReportDefinitionId { get; set; }

        /// <summary>
        /// Gets or sets the certificate provider report definition identifier.
        /// </summary>
        /// <value>The certificate provider report definition identifier.</value>
        public int? CertificateProviderReportDefinitionId { get; set; }

        /// <summary>
        /// Gets or sets the received on.
        /// </summary>
        /// <value>The received on.</value>
        public DateTime? ReceivedOn { get; set; }

        /// <summary>
        /// Gets or sets the received by.
        /// </summary>
        /// <value>The received by.</value>
        public int? ReceivedById { get; set; }

        /// <summary>
        /// Gets or sets the notes from client.
        /// </summary>
        /// <value>The notes from client.</value>
        public string ClientNotes { get; set; }

        /// <summary>
        /// Gets or sets the service comments.
        /// </summary>
        /// <value>The service comments.</value>
        public string ServiceComments { get; set; }

        /// <summary>
        /// Gets or sets the service notes.
        /// </summary>
        /// <value>The services notes for providers.</value>
        public string PrivateComments { get; set; }

        /// <summary>
        /// Gets or sets the as found check.
        /// </summary>
        /// <value>The as found check.</value>
        public ChecklistResultStatus? AsFoundCheck { get; set; }

        /// <summary>
        /// Gets or sets the as left check.
        /// </summary>
        /// <value>The as left check.</value>
        public ChecklistResultStatus? AsLeftCheck { get; set; }

        /// <summary>
        /// Gets or sets the status of the service ex: Calibrated.
        /// </summary> 
        public ServiceResultStatus ResultStatus { get; set; }

        /// <summary>
        /// Gets or sets the work status.
        /// </summary>
        /// <value>The work status.</value>
        public WorkStatus WorkStatus { get; set; }

        /// <summary>
        /// Gets or sets the custom item status.
        /// </summary>
        /// <value>The custom item status.</value>
        public string CustomWorkStatus { get; set; }

        /// <summary>
        /// Gets or sets the channel count.
        /// </summary>
        /// <value>The channel count.</value>
        public int? ChannelCount { get; set; }

        /// <summary>
        /// Gets or sets the order item number.
        /// </summary>
        /// <value>The order item number.</value>
        public int? OrderItemNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ServiceOrderItem" /> is deleted.
        /// </summary>
        /// <value><c>true</c> if deleted; otherwise, <c>false</c>.</value>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Gets or sets the asset service record identifier.
        /// </summary>
        /// <value>The asset service record identifier.</value>
        public int AssetServiceRecordId { get; set; }

        /// <summary>
        /// Gets or sets the service order identifier.
        /// </summary>
        /// <value>The service order identifier.</value>
        public int ServiceOrderId { get; set; }

        /// <summary>
        /// Gets or sets the timestamp.
        /// </summary>
        /// <value>The timestamp.</value>
        public byte[] DataVersion { get; set; }
        /// <summary>
        /// Gets or sets the service total.
        /// </summary>
        /// <value>The service total.</value>
        public decimal? ServiceTotal { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [override service total].
        /// </summary>
        /// <value><c>true</c> if [override service total]; otherwise, <c>false</c>.</value>
        public bool OverrideServiceTotal { get; set; }

        /// <summary>
        /// Gets or sets the repairs total.
        /// </summary>
        /// <value>The repairs total.</value>
        public decimal? RepairsTotal { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [override repairs total].
        /// </summary>
        /// <value><c>true</c> if [override repairs total]; otherwise, <c>false</c>.</value>
        public bool OverrideRepairsTotal { get; set; }

        /// <summary>
        /// Gets or sets the parts total.
        /// </summary>
        /// <value>The parts total.</value>
        public decimal? PartsTotal { get; set; }

        /// <summary>
        /// Gets or sets the PartsTotalBeforeDiscount.
        /// </summary>
        public decimal? PartsTotalBeforeDiscount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [override parts total].
        /// </summary>
        /// <value><c>true</c> if [override parts total]; otherwise, <c>false</c>.</value>
        public bool OverridePartsTotal { get; set; }

        /// <summary>
        /// Gets or sets the po number.
        /// </summary>
        /// <value>The po number.</value>
        public string PONumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [po number override].
        /// </summary>
        /// <value><c>true</c> if [po number override]; otherwise, <c>false</c>.</value>
        public bool PONumberOverride { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether this instance is limited.
        /// </summary>
        /// <value><c>true</c> if this instance is limited; otherwise, <c>false</c>.</value>
        public bool IsLimited { get; set; }

        /// <summary>
        /// Gets or sets the updated by identifier.
        /// </summary>
        /// <value>The updated by identifier.</value>
        public int? UpdatedById { get; set; }

        /// <summary>
        /// Gets or sets the updated by.
        /// </summary>
        /// <value>The updated by.</value>
        public string UpdatedBy { get; set; }

        /// <summary>
        /// Gets or sets the checked on.
        /// </summary>
        /// <value>The checked on.</value>
        public DateTime? CheckedOn { get; set; }

        /// <summary>
        /// Gets or sets the name of the checked by.
        /// </summary>
        /// <value>The name of the checked by.</value>
        public string CheckedByName { get; set; }

        /// <summary>
        /// Gets or sets the checked by identifier.
        /// </summary>
        /// <value>The checked by identifier.</value>
        public int? CheckedById { get; set; }

        /// <summary>
        /// Gets or sets the completed on.
        /// </summary>
        /// <value>The completed on.</value>
        public DateTime? CompletedOn { get; set; }

        /// <summary>
        /// Gets or sets the name of the completed by.
        /// </summary>
        /// <value>The name of the completed by.</value>
        public string CompletedByName { get; set; }

        /// <summary>
        /// Gets or sets the completed by identifier.
        /// </summary>
        /// <value>The completed by identifier.</value>
        public int? CompletedById { get; set; }

        /// <summary>
        /// Returns true if the entity exists locally only and hasn't been submitted to the server yet
        /// </summary>
        public bool IsLocallyAdded { get; set; }

        /// <summary>
        /// Gets or sets the updated on UTC.
        /// </summary>
        /// <value>The updated on UTC.</value>
        public DateTime UpdatedOnUtc { get; set; }

        /// <summary>
        /// Gets or sets the locked on.
        /// </summary>
        /// <value>The locked on.</value>
        public DateTime? LockedOn { get; set; }

        /// <summary>
        /// Gets or sets the name of the locked by.
        /// </summary>
        /// <value>The name of the locked by.</value>
        public string LockedByName { get; set; }

        /// <summary>
        /// Gets or sets the service pricing identifier.
        /// </summary>
        public int? ServicePricingId { get; set; }

        /// <summary>
        /// Gets or sets the service agreement identifier.
        /// </summary>
        public int? ServiceAgreementId { get; set; }

        /// <summary>
        /// Gets or sets the service agreement item identifier.
        /// </summary>
        public int? ServiceAgreementItemId { get; set; }

        /// <summary>
        /// Gets or sets the asset service record.
        /// </summary>
        /// <value>The asset service record.</value>
        public virtual MsAssetServiceRecord AssetServiceRecord { get; set; }

        /// <summary>
        /// Gets or sets the service order.
        /// </summary>
        /// <value>The service order.</value>
        public virtual ServiceOrder ServiceOrder { get; set; }


        /// <summary>
        /// Gets or sets the created on.
        /// </summary>
        /// <value>The created on.</value>
        public DateTime? CreatedOn { get; set; }

        /// <summary>
        /// Gets or sets the created by identifier.
        /// </summary>
        /// <value>The created by identifier.</value>
        public int? CreatedById { get; set; }

        /// <summary>
        /// Gets or sets the returned on.
        /// </summary>
        /// <value>The returned on.</value>
        public DateTime? ReturnedOn { get; set; }

        /// <summary>
        /// Gets or sets the sent on.
        /// </summary>
        /// <value>The sent on.</value>
        public DateTime? SentOn { get; set; }


        /// <summary>
        /// Gets or sets the service order item parts.
        /// </summary>
        /// <value>The service order item parts.</value>
        public virtual ICollection<ServiceOrderItemPart> ServiceOrderItemParts { get; set; }

        /// <summary>
        /// Gets or sets the service order item tasks.
        /// </summary>
        /// <value>The service order item tasks.</value>
        public virtual ICollection<Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrderItemTask> ServiceOrderItemTasks { get; set; }

        /// <summary>
        /// Gets or sets the measurements.
        /// </summary>
        /// <value>The measurements.</value>
        public virtual ICollection<Measurements.Measurement> Measurements { get; set; }

        /// <summary>
        /// Gets or sets the measurement batches.
        /// </summary>
        /// <value>The measurement batches.</value>
        public virtual ICollection<Measurements.MeasurementBatch> MeasurementBatches { get; set; }

        /// <summary>
        /// Gets or sets the measurement conditions.
        /// </summary>
        /// <value>The measurement conditions.</value>
        public virtual ICollection<Measurements.MeasurementCondition> MeasurementConditions { get; set; }

        /// <summary>
        /// Gets or sets the measurement tools.
        /// </summary>
        /// <value>The measurement tools.</value>
        public virtual ICollection<Measurements.MeasurementTool> MeasurementTools { get; set; }

        /// <summary>
        /// Gets or sets the services order items status history list.
        /// </summary>
        /// <value>The services order items status history list.</value>
        public virtual ICollection<ServiceOrderItemStatusHistory> ServiceOrderItemStatusHistoryList { get; set; }

        /// <summary>
        /// Deletion description for this item. ServiceOrderItem implements ILogDeleted, and this is
        /// the only method the class adds beyond properties, so keep the name and signature as they
        /// are.
        /// </summary>
        public string GetDeleteInfo()
        {
            // nameof keeps the label passed to the base helper in step with the class name if the
            // type is renamed. Passing the name directly would let the two drift apart.
            return ComposeDeletionInfo(nameof(ServiceOrderItem));
        }
    }
}
