/*
 * Records one service event for an asset: order references, a snapshot of the asset's identity and
 * of changes to it, three result statuses, charges, provider details and the next service planned.
 * The methods change the record in place. UpdateNextService and ResetNextService set or clear the
 * next-service block, and ResetResultStatuses returns all three results to NotPerformed.
 * CompleteFromOrderItem copies statuses only once the item is performed and dated, after which
 * HasResult reports whether a real outcome is stored.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Lib;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using ServiceOrderCommon.Domain.Models.Schedules;
using System;

namespace ServiceOrderCommon.Domain.Models.Assets
{
  public class AssetServiceRecord : BaseServiceOrderCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, IRowVersion, ILogMetadata, IDeleted, IInserted
  {
    public int? ServiceOrderNumber { get; set; }

    public string CustomOrderNumber { get; set; }

    public int? OrderItemNumber { get; set; }

    public string CertificateNumber { get; set; }

    public string SerialNumber { get; set; }

    public string AssetTag { get; set; }

    public string AssetUser { get; set; }

    public AssetServiceResultStatus ResultStatus { get; set; }

    public AssetServiceResultStatus AsFoundResult { get; set; }

    public AssetServiceResultStatus AsLeftResult { get; set; }

    public DateTime? ServiceDate { get; set; }

    public DateTime? DueDate { get; set; }

    public string ServiceNotes { get; set; }

    public string SegmentName { get; set; }

    public string ScheduleName { get; set; }

    public int? ServiceScheduleSegmentId { get; set; }

    public int? ForwardSegmentId { get; set; }

    public int AssetId { get; set; }

    public decimal? PartsCharge { get; set; }

    public decimal? PartsChargeBeforeDiscount { get; set; }

    public decimal? ServiceCharge { get; set; }

    public decimal? RepairsCharge { get; set; }

    public string ProviderPhone { get; set; }

    public string ProviderCompany { get; set; }

    public string ProviderTechnician { get; set; }

    public string ServiceLevel { get; set; }

    public string ServiceLevelCode { get; set; }

    public string AssetName { get; set; }

    public string AssetDescription { get; set; }

    public DateTime? NextServiceDate { get; set; }

    public string NextServiceLevel { get; set; }

    public string NextServiceLevelCode { get; set; }

    public string SerialNumberChange { get; set; }

    public string AssetTagChange { get; set; }

    public string AssetUserChange { get; set; }

    public bool ForwardNextService { get; set; }

    public virtual Asset Asset { get; set; }

    public virtual ServiceScheduleSegment ServiceScheduleSegment { get; set; }

    public DateTime UpdatedOnUtc { get; set; }

    public DateTime CreatedOnUtc { get; set; }

    public byte[] DataVersion { get; set; }

    /// <summary>
    /// Metadata joins the identity fields in order, and null parts format as empty, so a record
    /// with no asset user gives "SN1|T9||42".
    /// </summary>
    public string GetMetadata() => string.Format("{0}|{1}|{2}|{3}", this.SerialNumber, this.AssetTag, this.AssetUser, this.AssetId);

    public bool IsDeleted { get; set; }

    public bool IsInserted { get; set; }

    /// <summary>
    /// Overwrites the three next-service fields exactly as given, nulls included. Unlike
    /// ResetNextService, it leaves ForwardSegmentId and ForwardNextService untouched.
    /// </summary>
    public void UpdateNextService(
      DateTime? nextServiceDate,
      string nextService,
      string nextServiceLevelCode)
    {
      this.NextServiceDate = nextServiceDate;
      this.NextServiceLevel = nextService;
      this.NextServiceLevelCode = nextServiceLevelCode;
    }

    /// <summary>
    /// Clears the whole next-service block, including the forward segment id and forward flag, so
    /// the record no longer refers to any upcoming service.
    /// </summary>
    public void ResetNextService()
    {
      this.NextServiceDate = new DateTime?();
      this.NextServiceLevel = null;
      this.NextServiceLevelCode = null;
      this.ForwardSegmentId = new int?();
      this.ForwardNextService = false;
    }

    public void ResetResultStatuses()
    {
      this.ResultStatus = AssetServiceResultStatus.NotPerformed;
      this.AsFoundResult = AssetServiceResultStatus.NotPerformed;
      this.AsLeftResult = AssetServiceResultStatus.NotPerformed;
    }

    /// <summary>
    /// Does nothing when the overall status is NotPerformed or completedOn is null. In either case,
    /// existing results and ServiceDate stay as they were, so a performed status with a null
    /// completedOn leaves the record unchanged.
    /// </summary>
    public void CompleteFromOrderItem(
      Sydabex.Core.Lib.Enums.ServiceResultStatus resultStatus,
      Sydabex.Core.Lib.Enums.ServiceResultStatus? asFoundResult,
      Sydabex.Core.Lib.Enums.ServiceResultStatus? asLeftResult,
      DateTime? completedOn)
    {
      if (resultStatus == Sydabex.Core.Lib.Enums.ServiceResultStatus.NotPerformed || !completedOn.HasValue)
        return;
      this.ResultStatus = resultStatus.ToAssetServiceResult();
      // The as-found and as-left inputs are nullable and go through the nullable form of
      // ToAssetServiceResult; what a null becomes is decided there.
      this.AsFoundResult = asFoundResult.ToAssetServiceResult();
      this.AsLeftResult = asLeftResult.ToAssetServiceResult();
      this.ServiceDate = completedOn;
    }

    public bool HasResult
    {
      get
      {
        // Both NotPerformed and DoNotService count as having no result; every other status counts
        // as a result.
        return this.ResultStatus != AssetServiceResultStatus.NotPerformed && this.ResultStatus != AssetServiceResultStatus.DoNotService;
      }
    }

    /// <summary>
    /// Clears only the deleted flag; IsInserted is left as it is.
    /// </summary>
    public void SetNotDeleted() => this.IsDeleted = false;
  }
}
