/*
 * Immutable event carrying measurement point views created from a protocol; the read-only
 * collection passed in is kept as the same reference.
 */
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using System.Collections.Generic;

namespace Sydabex.Services.Events.Measurments
{
    public class MeasurementPointsCreatedFromProtocolEvent
    {
        public IReadOnlyCollection<MeasurementPointView> MeasurementPointViews { get; }

        public MeasurementPointsCreatedFromProtocolEvent(IReadOnlyCollection<MeasurementPointView> measurementPointViews)
        {
            MeasurementPointViews = measurementPointViews;
        }
    }
}
