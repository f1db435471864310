/*
 * MediatR notification describing an additional service put on order items: the item ids plus the
 * chosen service group, level, options, as-found and as-left standard groups, and client notes.
 */
using MediatR;

namespace ServiceOrderCommon.Service.Communications.Events.OrderItem
{
    public class AdditionalServiceCreatedEvent : INotification
    {
        public int[] ServiceOrderItemIds { get; }
        /// <summary>
        /// The nullable ids allow a selection to be absent; the constructor stores every value as
        /// given, with no checks.
        /// </summary>
        public int? ServiceGroupId { get; }
        public int? ServiceLevelId { get; }
        public int[] ServiceOptionIds { get; }
        public int? AsFoundStandardGroupId { get; }
        public int? AsLeftStandardGroupId { get; }
        public string? ClientNotes { get; }

        public AdditionalServiceCreatedEvent(int[] serviceOrderItemIds, int? serviceGroupId, int? serviceLevelId, int[] serviceOptionIds, int? asFoundStandardGroupId, int? asLeftStandardGroupId, string? clientNotes)
        {
            ServiceOrderItemIds = serviceOrderItemIds;
            ServiceGroupId = serviceGroupId;
            ServiceLevelId = serviceLevelId;
            ServiceOptionIds = serviceOptionIds;
            AsFoundStandardGroupId = asFoundStandardGroupId;
            AsLeftStandardGroupId = asLeftStandardGroupId;
            ClientNotes = clientNotes;
        }
    }
}
