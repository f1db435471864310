/*
 * Immutable event carrying the views of updated measurement points, stored as the read-only
 * collection the caller passes in.
 */
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using System.Collections.Generic;

namespace Sydabex.Services.Events.Measurments
{
    public class MeasurementPointsUpdatedEvent
    {
        public IReadOnlyCollection<MeasurementPointView> MeasurementPointViews { get; }

        public MeasurementPointsUpdatedEvent(IReadOnlyCollection<MeasurementPointView> measurementPointViews)
        {
            MeasurementPointViews = measurementPointViews;
        }
    }
}
