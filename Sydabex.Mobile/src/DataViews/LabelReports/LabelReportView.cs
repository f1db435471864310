/*
 * Carries a label report's values for one asset service record: service and next service dates,
 * serial number, tag and user changes, ids of the asset, the service order and its item, template
 * selections, schedule and segment choices, document and certificate data, and several flags.
 * Every member is a settable auto-property with no logic.
 */
using System;
using System.Collections.Generic;
using Sydabex.Data.Views.Tools;
using Sydabex.Mobile.Mvvm.DataModels;

namespace Sydabex.Mobile.DataViews.LabelReports
{
    public class LabelReportView
    {
        public DateTime? ServiceDate { get; set; }
        public DateTime? NextServiceDate { get; set; }
        public string SerialNumberChange { get; set; }
        public string AssetSerialNumber { get; set; }
        public string AssetTagChange { get; set; }
        public string AssetUserChange { get; set; }
        public int AssetServiceRecordId { get; set; }
        public int AssetId { get; set; }
        public int ServiceOrderItemId { get; set; }
        public Guid ServiceOrderGuid { get; set; }
        public int ServiceOrderId { get; set; }
        /// <summary>
        /// Nullable ids and dates keep "not set" distinct from 0 or DateTime.MinValue.
        /// </summary>
        public int? SelectedAssetDetailTemplateId { get; set; }
        public int? SelectedAssetSummaryTemplateId { get; set; }
        public IEnumerable<ToolRecordTypeView> ToolRecordTypeViews { get; set; }
        /// <summary>
        /// These are text and value pairs of the same shape that ChangeNextServiceView builds for
        /// its task list.
        /// </summary>
        public IList<SelectListItem<string, int>> AsrSchedules { get; set; }
        public IList<SelectListItem<string, int>> ServiceScheduleSegmentList { get; set; }
        public int? ServiceScheduleSegmentId { get; set; }
        public int? ServiceScheduleId { get; set; }
        public string DocumentNumber { get; set; }
        public List<string> DocumentNumberValues { get; set; }

        public string DocumentSection { get; set; }

        public bool IsProviderSchedule { get; set; }

        public bool EnableOneTimeService { get; set; }

        /// <summary>
        /// NextServiceDate, ServiceScheduleSegmentId, NextServiceLevel, ForwardSegmentId and
        /// DueDate have the same names and types as the properties of UpdateAsrSegmentResultView.
        /// </summary>
        public int? ForwardSegmentId { get; set; }

        public string NextServiceLevel { get; set; }

        public int? AssetScheduleInitialSegmentId { get; set; }

        public bool IsSubcontractorItems { get; set; }

        public DateTime? ReceivedDate { get; set; }

        public DateTime? DueDate { get; set; }
        public string CertificateNumber { get; set; }
        public bool IsSponsored { get; set; }
    }
}
