/*
 * Defines a company-specific title for a work status type, keyed by company id.
 */
using Sydabex.Core.Lib.Enums;

namespace ServiceOrderCommon.Domain.Models.Orders
{
    public class ServiceOrderItemStatus : BaseServiceOrderCommonEntity<int>
    {
        public int CompanyId { get; set; }
        public WorkStatus StatusType { get; set; }
        public string StatusTitle { get; set; }
    }
}
