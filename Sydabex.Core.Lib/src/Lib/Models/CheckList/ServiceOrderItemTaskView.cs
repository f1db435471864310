/*
 * Carries one service order item task with its availability, work status and deletion flag;
 * ServiceCharge and ContractDiscount are nullable, so an unset amount is null rather than zero.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.CheckList
{
    public class ServiceOrderItemTaskView
    {
        public string TaskName { get; set; }
        public int ServiceOrderItemId { get; set; }
        public ServiceTaskAvailability Availability { get; set; }
        public decimal? ServiceCharge { get; set; }
        public WorkStatus WorkStatus { get; set; }
        public bool IsDeleted { get; set; }
        public decimal? ContractDiscount { get; set; }
    }
}
