/*
 * Defines a task within a service level, with its availability and an optional service option;
 * IsDeleted implements the IDeleted interface.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Domain.Models.ServiceCapabilities
{
    public class ServiceTask : BaseMeasurementCommonEntity<int>, IDeleted
    {
        public int ServiceLevelId { get; set; }
        public ServiceTaskAvailability Availability { get; set; }
        public bool IsDeleted { get; set; }
        public int? ServiceOptionId { get; set; }
    }
}
