/*
 * Immutable event carrying the measurement point views a specification was applied to, kept as the
 * read-only collection given.
 */
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using System.Collections.Generic;

namespace Sydabex.Services.Events.Measurments
{
    public class SpecificationAppliedEvent
    {
        public IReadOnlyCollection<MeasurementPointView> MeasurementPointViews { get; }

        public SpecificationAppliedEvent(IReadOnlyCollection<MeasurementPointView> measurementPointViews)
        {
            MeasurementPointViews = measurementPointViews;
        }
    }
}
