/*
 * Query row bringing together one asset, its latest service record, the order and item behind that
 * record, and the vendor and schedule details. CanChangeSchedule uses the company and order fields
 * to decide whether a given company may change the asset's service schedule.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;
using System;

namespace Sydabex.Data.Views.Assets
{
    public sealed class AssetServiceRecordInfoView : IQueryView
    {
        public int? AsrId { get; set; }
        public int AssetId { get; set; }

        public string SimpleProductName { get; set; }
        public string AssetName { get; set; }

        public int AssetCompanyId { get; set; }
        public int AssetSiteId { get; set; }
        public bool CompanyIsSponsored { get; set; }

        public int? VendorCompanyId { get; set; }

        public ServiceOrderStatus? OrderStatus { get; set; }

        public bool IsVendorSponsored { get; set; }

        public string SerialNumber { get; set; }
        public string AssetTag { get; set; }
        public string AssetUser { get; set; }

        public DateTime? CompletionDate { get; set; }
        public DateTime? NextServiceDate { get; set; }
        public DateTime? DueDate { get; set; }

        public string ProviderTechnician { get; set; }
        public string ProviderPhone { get; set; }
        public string ProviderCompany { get; set; }
        public string ServiceLevel { get; set; }
        public int? ServiceScheduleId { get; set; }
        public int? ServiceScheduleSegmentId { get; set; }
        public int? ServiceOrderNumber { get; set; }
        public string CustomOrderNumber { get; set; }
        public int? OrderItemNumber { get; set; }
        public int? CreatorCompanyId { get; set; }
        public string CertificateNumber { get; set; }
        public AssetServiceResultStatus ResultStatus { get; set; }
        public AssetServiceResultStatus AsFoundResult { get; set; }
        public AssetServiceResultStatus AsLeftResult { get; set; }

        public string SerialNumberChange { get; set; }
        public string AssetTagChange { get; set; }
        public string AssetUserChange { get; set; }
        public string ServiceNotes { get; set; }

        public decimal? PartsCharge { get; set; }
        public decimal? ServiceCharge { get; set; }
        public decimal? RepairsCharge { get; set; }

        public int? ServiceOrderId { get; set; }
        public int? ServiceOrderItemId { get; set; }
        public ServiceResultStatus ServiceOrderItemResultStatus { get; set; }

        public int? ScheduleVendorId { get; set; }
        public int? ScheduleVendorCompanyId { get; set; }
        public bool EnableOneTimeService { get; set; }

        /// <summary>
        /// Rules are checked in order, and the first one that applies wins. First, an order item
        /// that is InProgress or Assigned allows the change for any company. Next, a vendor match
        /// combined with sponsorship, creator, or schedule vendor allows it. After that, a
        /// segment-bound asset allows only its owner, and only when the company is unsponsored.
        /// With no segment, the change is allowed. For example, take company 5 with VendorCompanyId
        /// null, segment 12, AssetCompanyId 5 and CompanyIsSponsored false: the result is true.
        /// Setting CompanyIsSponsored to true makes it false.
        /// </summary>
        public bool CanChangeSchedule(int currentCompanyId)
        {
            // A null VendorCompanyId never equals the current id, so all three vendor-matched
            // rules are skipped for it.
            var vendorMatched = VendorCompanyId == currentCompanyId;

            // When OrderStatus is null, both comparisons are false, so an item id alone does not
            // allow the change.
            if(ServiceOrderItemId != null && (OrderStatus == ServiceOrderStatus.InProgress || OrderStatus == ServiceOrderStatus.Assigned))
                return true;

            if (CompanyIsSponsored && vendorMatched)
                return true;

            if (CreatorCompanyId == currentCompanyId && vendorMatched)
                return true;

            if (ScheduleVendorCompanyId == currentCompanyId && vendorMatched)
                return true;

            if (ServiceScheduleSegmentId != null)
                return !CompanyIsSponsored && AssetCompanyId == currentCompanyId;

            return true;
        }
    }
}
