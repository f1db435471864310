/*
 * MediatR notification carrying measurement point views. From them the tolerance consumer
 * pre-selects tool ranges, updates or adds tolerances, and recalculates specification conversions.
 */
using System.Collections.Generic;
using MediatR;
using Sydabex.Core.Lib.Measurements.MeasurementForm;

namespace MeasurementCommon.Service.Communications.Events.Measurements
{
    public class MeasurementPointsUpdatedEvent : INotification
    {
        public IReadOnlyCollection<MeasurementPointView> MeasurementPointViews { get; }

        public MeasurementPointsUpdatedEvent(IReadOnlyCollection<MeasurementPointView> measurementPointViews)
        {
            MeasurementPointViews = measurementPointViews;
        }
    }
}
