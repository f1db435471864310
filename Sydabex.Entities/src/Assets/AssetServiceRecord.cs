/*
 * Records one service of an asset: order references, result statuses, dates, charges, schedule
 * segment and next-service data, with methods that change related fields as a group. Result
 * statuses are reset to NA, copied from caller values only while the order status is null or NA,
 * or taken from a completed order item. Next-service data is set directly or together with forward
 * settings. Assigning or resetting a segment always clears the forward settings, which makes
 * IsForward false. ResetSegment goes further, clearing the due date and, through ResetNextService,
 * every next-service field.
 */
using System;
using System.Collections.Generic;
using Sydabex.Core.Entities;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Orders;

namespace Sydabex.Entities.Assets
{
    public class AssetServiceRecord : BaseEntity, IDataVersion, ILocallyAdded, IUpdatedOnUtc
    {
        public int? ServiceOrderNumber { get; set; }
        public string CustomOrderNumber { get; set; }
        public int? OrderItemNumber { get; set; }
        public string CertificateNumber { get; set; }
        /// <summary>
        /// The three status fields are always written together by the methods below.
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
        public bool ForwardNextService { get; set; }
        public int? ServiceScheduleSegmentId { get; set; }
        public int? ForwardSegmentId { get; set; }
        public int AssetId { get; set; }

        public byte[] DataVersion { get; set; }
        public bool IsLocallyAdded { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        public virtual Asset Asset { get; set; }
        public virtual ICollection<ServiceOrderItem> ServiceOrderItems { get; set; }
        public virtual ICollection<ToolServiceRecord> ToolServiceRecords { get; set; }
        public virtual ICollection<AssetServiceForecast> AssetServiceForecasts { get; set; }

        /// <summary>
        /// False only for NA and NotAvailable, so a record just reset by ResetResultStatuses
        /// reports no result.
        /// </summary>
        public bool HasResult => ResultStatus != AssetServiceResultStatus.NA && ResultStatus != AssetServiceResultStatus.NotAvailable;

        /// <summary>
        /// All three parts must hold, e.g. ForwardNextService true with ForwardSegmentId 7 but no
        /// NextServiceDate gives false.
        /// </summary>
        public bool IsForward()
        {
            return ForwardNextService && ForwardSegmentId != null && NextServiceDate != null;
        }

        public void ResetResultStatuses()
        {
            ResultStatus = AssetServiceResultStatus.NA;
            AsFoundResult = AssetServiceResultStatus.NA;
            AsLeftResult = AssetServiceResultStatus.NA;
        }

        /// <summary>
        /// Only a null or NA order status lets the caller's values overwrite the record; any other
        /// order status keeps the current three statuses.
        /// </summary>
        public void UpdateResultStatuses(ServiceResultStatus? orderStatus, AssetServiceResultStatus resultStatus, AssetServiceResultStatus asFoundResult, AssetServiceResultStatus asLeftResult)
        {
            if (orderStatus == null || orderStatus == ServiceResultStatus.NA)
            {
                ResultStatus = resultStatus;
                AsFoundResult = asFoundResult;
                AsLeftResult = asLeftResult;
            }
        }

        /// <summary>
        /// Skips the whole update when the item result is NA or there is no completion date;
        /// otherwise converts each result with ToAssetServiceResult and takes the completion date
        /// as ServiceDate.
        /// </summary>
        public void CompleteFromOrderItem(ServiceResultStatus resultStatus, ServiceResultStatus? asFoundResult, ServiceResultStatus? asLeftResult, DateTime? completedOn)
        {
            if (resultStatus == ServiceResultStatus.NA || completedOn == null)
                return;

            ResultStatus = resultStatus.ToAssetServiceResult();
            AsFoundResult = asFoundResult.ToAssetServiceResult();
            AsLeftResult = asLeftResult.ToAssetServiceResult();
            ServiceDate = completedOn;
        }

        /// <summary>
        /// Forward fields are written before the next-service fields, so passing a segment id, true
        /// and a date leaves IsForward true.
        /// </summary>
        public void ForwardUpdateNextService(int? forwardSegmentId, bool forwardNextService, DateTime? nextServiceDate, string nextService, string nextServiceLevelCode)
        {
            ForwardSegmentId = forwardSegmentId;
            ForwardNextService = forwardNextService;

            UpdateNextService(nextServiceDate, nextService, nextServiceLevelCode);
        }

        public void UpdateNextService(DateTime? nextServiceDate, string nextService, string nextServiceLevelCode)
        {
            NextServiceDate = nextServiceDate;
            NextServiceLevel = nextService;
            NextServiceLevelCode = nextServiceLevelCode;
        }

        /// <summary>
        /// Leaves the schedule segment, its names and DueDate untouched.
        /// </summary>
        public void ResetNextService()
        {
            NextServiceDate = null;
            NextServiceLevel = null;
            NextServiceLevelCode = null;
            ForwardSegmentId = null;
            ForwardNextService = false;
        }

        /// <summary>
        /// A new segment drops any forward target, so forward settings must be applied after this
        /// call, not before.
        /// </summary>
        public void UpdateSegment(int? serviceScheduleSegmentId, string scheduleName, string segmentName)
        {
            ServiceScheduleSegmentId = serviceScheduleSegmentId;
            ScheduleName = scheduleName;
            SegmentName = segmentName;
            ForwardSegmentId = null;
            ForwardNextService = false;
        }

        /// <summary>
        /// Unlike UpdateSegment, this also clears DueDate and all next-service fields.
        /// </summary>
        public void ResetSegment()
        {
            ServiceScheduleSegmentId = null;
            ScheduleName = null;
            SegmentName = null;
            ForwardSegmentId = null;
            ForwardNextService = false;
            DueDate = null;
            ResetNextService();
        }

        /// <summary>
        /// Clears only the two segment ids and, when the collection is not null, the linked tool
        /// service records; schedule and segment names stay.
        /// </summary>
        public void CleanOldCompanyData()
        {
            ServiceScheduleSegmentId = null;
            ForwardSegmentId = null;

            ToolServiceRecords?.Clear();
        }
    }
}
