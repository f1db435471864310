/*
 * Read model of a subcontractor's order item mapped back to the original item, with its asset
 * service record, completion time, results and next service. Unlike ServiceOrderItemProcessView,
 * OriginalOrderItemId and CompletedOn are non-nullable here.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace ServiceOrderCommon.Domain.Views.ServiceOrderItem
{
    public class SubcontractorItemView
    {
        public int SubcontractorOrderItemId { get; set; }

        public int OriginalOrderItemId { get; set; }

        public int AssetServiceRecordId { get; set; }

        public DateTime CompletedOn { get; set; }

        public ServiceResultStatus ResultStatus { get; set; }

        public ServiceResultStatus? AsFoundResult { get; set; }

        public ServiceResultStatus? AsLeftResult { get; set; }

        public DateTime? NextServiceDate { get; set; }

        public string NextServiceLevel { get; set; }

        public string NextServiceLevelCode { get; set; }
    }
}
