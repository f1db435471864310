/*
 * Named service level within a service group, carrying a code, a system mode, document number and
 * section references, a soft-delete flag and a pass/fail checklist flag. ServiceTask rows point to
 * it through ServiceLevelId.
 */
using Sydabex.Core.Lib.Enums;

namespace ServiceOrderCommon.Domain.Models.ServiceCapabilities
{
    public class ServiceLevel : BaseServiceOrderCommonEntity<int>
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string ServiceLevelCode { get; set; }

        public ServiceSystemMode SystemMode { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentSection { get; set; }
      
        public int ServiceGroupId { get; set; }
        public bool IsDeleted { get; set; }
        public bool ChecklistPassFail { get; set; }

        public virtual ServiceGroup ServiceGroup { get; set; }
    }
}
