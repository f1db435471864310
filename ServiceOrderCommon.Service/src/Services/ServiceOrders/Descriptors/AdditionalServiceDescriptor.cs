
/*
 * Mutable set of inputs for adding a service to a service order's items: service group, level,
 * options, as-found and as-left standard groups, and client notes. All of these except the notes
 * and option ids are optional ids.
 */
namespace ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors
{
    public class AdditionalServiceDescriptor
    {
        public int ServiceOrderId { get; set; }
        public int[] ServiceOrderItemIds { get; set; }

        public string ClientNotes { get; set; }
        public int? ServiceGroupId { get; set; }
        public int? ServiceLevelId { get; set; }
        public int[] ServiceOptionIds { get; set; }
        public int? AsLeftStandardGroupId { get; set; }
        public int? AsFoundStandardGroupId { get; set; }
    }
}
