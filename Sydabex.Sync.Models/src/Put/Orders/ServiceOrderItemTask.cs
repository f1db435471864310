/*
 * Describes one task on a service order item, positioned by DisplayOrder, with checklist
 * visibility, pass or fail, charges and as-found and as-left details. ServiceTaskId is nullable,
 * so a task may have no linked service task.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Put.Orders
{
    public sealed class ServiceOrderItemTask : PutBase
    {
        public string TaskName { get; set; }
        public string Description { get; set; }
        public string ServiceLevelDescription { get; set; }
        public string TextValue { get; set; }
        public bool HideFromChecklist { get; set; }
        public ServiceTaskAvailability Availability { get; set; }
        /// <summary>
        /// A nullable bool gives three states: true, false or null.
        /// </summary>
        public bool? ChecklistPassFail { get; set; }
        public int DisplayOrder { get; set; }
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
    }
}
