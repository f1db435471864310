/*
 * MediatR notification pairing a measurement tool type with measurement point IDs. Both are set
 * once in the constructor and exposed through get-only properties.
 */
using MediatR;
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Service.Communications.Events.MeasurementTools
{
    public sealed class MeasurementPointMeasurementToolUpdatedEvent : INotification
    {
        public MeasurementToolType MeasurementToolType { get; }
        /// <summary>
        /// The array is stored by reference and not copied, so later changes by the caller show
        /// through to handlers.
        /// </summary>
        public int[] MeasurementPointIds { get; }

        public MeasurementPointMeasurementToolUpdatedEvent(MeasurementToolType measurementToolType,
            int[] measurementPointIds)
        {
            MeasurementToolType = measurementToolType;
            MeasurementPointIds = measurementPointIds;
        }
    }
}
