/*
 * Holds one service task price row: the ids it is tied to, most of them optional, its
 * availability, and the flags choosing whether it is priced by category, by channel or by
 * attribute, and whether it is hourly.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.ServiceTasks
{
    public class ServiceTaskPricingView
    {
        public int ServiceTaskPriceId { get; set; }
        public int? ServiceGroupId { get; set; }
        public int? ServicePricingId { get; set; }
        public int ServiceTaskId { get; set; }
        public int? ServiceLevelId { get; set; }
        public int? ServiceOptionId { get; set; }
        public int? ServiceTypeId { get; set; }
        public int? CategoryId { get; set; }
        public int? ParentCategoryId { get; set; }
        public bool IsClient { get; set; }
        public ServiceTaskAvailability Availability { get; set; }
        public bool PriceByCategory { get; set; }
        public bool PriceByChannel { get; set; }
        public bool PriceByAttribute { get; set; }
        public string AttributeName { get; set; }
        public bool IsHourly { get; set; }
        /// <summary>
        /// Nullable, so a row can exist without a price.
        /// </summary>
        public decimal? Price { get; set; }
    }
}
