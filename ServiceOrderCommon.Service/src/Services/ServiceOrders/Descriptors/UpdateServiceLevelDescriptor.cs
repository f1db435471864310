/*
 * Mutable set of inputs for changing the service level on order items. It also carries the
 * standard groups, client notes, pricing id and the ApplyToAllUnassigned and ForceNotes flags.
 */
namespace ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors
{
    public class UpdateServiceLevelDescriptor
    {
        public int[] ServiceOrderItemIds { get; set; }
        public int? ServiceGroupId { get; set; }
        public int? ServiceLevelId { get; set; }
        public int[] ServiceOptionIds { get; set; }
        public bool ApplyToAllUnassigned { get; set; }

        public int? AsFoundStandardGroupId { get; set; }
        public int? AsLeftStandardGroupId { get; set; }
        public string ClientNotes { get; set; }
        public bool ForceNotes { get; set; }
        public int? ServicePricingId { get; set; }
    }
}
