/*
 * Immutable event carrying the views of newly created measurement points; the collection reference
 * is stored as given, with no copy or null check.
 */
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using System.Collections.Generic;

namespace Sydabex.Services.Events.Measurments
{
    public class MeasurementPointsCreatedEvent
    {
        public IReadOnlyCollection<MeasurementPointView> MeasurementPointViews { get; }

        public MeasurementPointsCreatedEvent(IReadOnlyCollection<MeasurementPointView> measurementPointViews)
        {
            MeasurementPointViews = measurementPointViews;
        }
    }
}
