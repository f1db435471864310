/*
 * Schedule record optionally tied to a service agreement item; segments reference it through
 * ServiceScheduleSegment.ServiceScheduleId.
 */
using Sydabex.Core.Lib.Enums;
using ServiceOrderCommon.Domain.Models.Agreements;

namespace ServiceOrderCommon.Domain.Models.Schedules
{
    public class ServiceSchedule: BaseServiceOrderCommonEntity<int>
    {
        public int? ServiceAgreementItemId { get; set; }

        public virtual ServiceAgreementItem ServiceAgreementItem { get; set; }
    }
}
