/*
 * Pairs a work status type with a company and the title shown for that status.
 */
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Domain.Models.Orders
{
    public class ServiceOrderItemStatus : BaseMeasurementCommonEntity<int>
    {
        public int CompanyId { get; set; }
        public WorkStatus StatusType { get; set; }
        public string StatusTitle { get; set; }
    }
}
