/*
 * MediatR notification with a tool ID, a service order item ID, and a list pairing each
 * measurement point ID with a nullable primary tool ID.
 */
using System.Collections.Generic;
using MediatR;

namespace MeasurementCommon.Service.Communications.Events.Measurements
{
    public sealed class ToolsPreSelectedEvent : INotification
    {
        public int ToolId { get; }

        /// <summary>
        /// This property has a public setter, unlike ToolId and ServiceOrderItemId, so the list can
        /// be replaced after construction.
        /// </summary>
        public List<(int MeasurementPointId, int? PrimaryToolId)> PreselectedPointToolViews { get; set; }

        public int ServiceOrderItemId { get; }

        public ToolsPreSelectedEvent(int toolId, int serviceOrderItemId,
            List<(int MeasurementPointId, int? PrimaryToolId)> preselectedPointToolViews)
        {
            ToolId = toolId;
            ServiceOrderItemId = serviceOrderItemId;
            PreselectedPointToolViews = preselectedPointToolViews;
        }
    }
}
