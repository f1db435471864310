/*
 * MediatR notification carrying a read-only collection of measurement point views. The collection
 * is exposed as passed; nothing here copies it or rejects null.
 */
using System.Collections.Generic;
using MediatR;
using Sydabex.Core.Lib.Measurements.MeasurementForm;

namespace MeasurementCommon.Service.Communications.Events.Measurements
{
    public class MeasurementPointsCreatedEvent : INotification
    {
        public IReadOnlyCollection<MeasurementPointView> MeasurementPointViews { get; }

        public MeasurementPointsCreatedEvent(IReadOnlyCollection<MeasurementPointView> measurementPointViews)
        {
            MeasurementPointViews = measurementPointViews;
        }
    }
}
