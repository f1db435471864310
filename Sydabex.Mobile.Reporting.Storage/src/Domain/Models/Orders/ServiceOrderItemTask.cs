/*
 * Holds one checklist task of a service order item, linked only by ServiceOrderItemId, with its
 * descriptions, checklist display settings, charges and as found and as left notes.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Reporting.Domain.Models.Orders
{
    /// <summary>
    /// A checklist task of a service order item.
    /// </summary>
    public class ServiceOrderItemTask : BaseEntity
    {
        public int ServiceOrderItemId { get; set; }

        public string TaskName { get; set; }

        public string ServiceTaskDescription { get; set; }

        public string ServiceLevelDescription { get; set; }

        public bool HideFromChecklist { get; set; }

        public ServiceTaskAvailability Availability { get; set; }

        public int DisplayOrder { get; set; }

        /// <summary>
        /// ServiceCharge, TimeSpent and Price are nullable, so a missing value stays distinct from
        /// zero; IsHourly, by contrast, is a plain bool that defaults to false.
        /// </summary>
        public decimal? ServiceCharge { get; set; }

        public decimal? TimeSpent { get; set; }

        public bool IsHourly { get; set; }

        public decimal? Price { get; set; }

        public string AsFoundDetails { get; set; }

        public string AsLeftDetails { get; set; }
    }
}
