/*
 * MediatR notification carrying measurement point views. The tolerance consumer ignores an empty
 * collection and otherwise deletes and re-adds tolerances for points that have new ones.
 */
using System.Collections.Generic;
using MediatR;
using Sydabex.Core.Lib.Measurements.MeasurementForm;

namespace MeasurementCommon.Service.Communications.Events.Measurements
{
    public class SpecificationAppliedEvent : INotification
    {
        public IReadOnlyCollection<MeasurementPointView> MeasurementPointViews { get; }

        public SpecificationAppliedEvent(IReadOnlyCollection<MeasurementPointView> measurementPointViews)
        {
            MeasurementPointViews = measurementPointViews;
        }
    }
}
