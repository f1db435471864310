/*
 * Task under one required service level and an optional service option, with document references,
 * an availability setting, free text and a soft-delete flag; ServiceTaskPrice rows price it
 * through ServiceTaskId.
 */
using Sydabex.Core.Lib.Enums;

namespace ServiceOrderCommon.Domain.Models.ServiceCapabilities
{
    public class ServiceTask : BaseServiceOrderCommonEntity<int>
    {
        public int ServiceLevelId { get; set; }

        public virtual ServiceLevel ServiceLevel { get; set; }

        public int? ServiceOptionId { get; set; }

        public virtual ServiceOption ServiceOption { get; set; }

        public string DocumentNumber { get; set; }

        public string DocumentSection { get; set; }

        public ServiceTaskAvailability Availability { get; set; }

        public string TextValue { get; set; }
        public bool IsDeleted { get; set; }
    }
}
