/*
 * Holds one checklist task on a service order item: its text, visibility and availability,
 * pass/fail result, display order, pricing and time, and as-found and as-left details. It owns the
 * ServiceOrderItemFields that hold its field values, and GetMetadata keys it by task name and item
 * id.
 */
using System;
using System.Collections.Generic;
using ServiceOrderCommon.Domain.Models.Measurements;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;

namespace ServiceOrderCommon.Domain.Models.Orders
{
    public class ServiceOrderItemTask : BaseServiceOrderCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, IRowVersion, ILogMetadata
    {
        public string TaskName { get; set; }
        public string ServiceTaskDescription { get; set; }
        public string ServiceLevelDescription { get; set; }
        public string TextValue { get; set; }

        public bool HideFromChecklist { get; set; }
        public ServiceTaskAvailability Availability { get; set; }

        /// <summary>
        /// Nullable, so a task can have no pass or fail result yet.
        /// </summary>
        public bool? ChecklistPassFail { get; set; }
        public int DisplayOrder { get; set; }

        /// <summary>
        /// ServiceTaskId is optional, so a task need not come from a ServiceTask, while
        /// ServiceOrderItemId is required.
        /// </summary>
        public int? ServiceTaskId { get; set; }
        public int ServiceOrderItemId { get; set; }

        public decimal? ServiceCharge { get; set; }
        public decimal? TimeSpent { get; set; }
        public bool IsHourly { get; set; }
        public decimal? Price { get; set; }
        public string AsFoundDetails { get; set; }
        public string AsLeftDetails { get; set; }

        public string UpdatedBy { get; set; }
        public bool Override { get; set; }

        public virtual ServiceOrderItem ServiceOrderItem { get; set; }
        public virtual ServiceTask ServiceTask { get; set; }
        public virtual ICollection<ServiceOrderItemField> ServiceOrderItemFields { get; set; }

        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public byte[] DataVersion { get; set; }

        public string GetMetadata()
        {
            // Example: Inspect|42; a null TaskName gives |42.
            return $"{TaskName}|{ServiceOrderItemId}";
        }
    }
}
