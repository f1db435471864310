/*
 * Read model of an order item's processing outcome: result and work status, monetary totals,
 * service level names and codes, completion, next service and the linked asset service record.
 * Nullable annotations are enabled here, so the string? and AssetServiceRecord? members are
 * declared as possibly null.
 */
#nullable enable

using System;
using Sydabex.Core.Lib.Enums;
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;

namespace ServiceOrderCommon.Domain.Views.ServiceOrderItem
{
    public class ServiceOrderItemProcessView
    {
        public int ServiceOrderItemId { get; set; }
        public int ServiceOrderId { get; set; }
        public int? OriginalOrderItemId { get; set; }
        public int? OrderItemNumber { get; set; }
        public DateTime? CompletedOn { get; set; }
        /// <summary>
        /// ResultStatus always has a value, while AsFoundResult and AsLeftResult may be absent.
        /// </summary>
        public ServiceResultStatus ResultStatus { get; set; }
        public ServiceResultStatus? AsFoundResult { get; set; }
        public ServiceResultStatus? AsLeftResult { get; set; }
        public WorkStatus WorkStatus { get; set; }
        public decimal? ServiceTotal { get; set; }
        public decimal? PartsTotal { get; set; }
        /// <summary>
        /// Kept beside PartsTotal so both the amount before discount and the final parts amount can
        /// be shown.
        /// </summary>
        public decimal? PartsTotalBeforeDiscount { get; set; }
        public decimal? RepairsTotal { get; set; }
        public string? ServiceLevel { get; set; }
        public string? ServiceLevelCode { get; set; }
        public string? ServiceComments { get; set; }
        public string? CompletedByName { get; set; }
        public DateTime? NextServiceDate { get; set; }
        public string? NextServiceLevel { get; set; }
        public string? NextServiceLevelCode { get; set; }
        public AssetServiceRecord? AssetServiceRecord { get; set; }
    }
}
