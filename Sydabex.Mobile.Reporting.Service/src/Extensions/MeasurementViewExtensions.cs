/*
 * Removes measurements without values from each measurement point that has at least one
 * measurement with values. A point whose measurements all lack values keeps all of them.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Mobile.Reporting.Storage.Views;

namespace Sydabex.Mobile.Reporting.Service.Extensions;

public static class MeasurementViewExtensions
{
    public static List<MeasurementView> FilterNotFilledMeasurementsFromPoints(
        this ICollection<MeasurementView> measurementViews)
    {
        // GroupBy keeps points in first-seen order and keeps input order within each point.
        // Example: point 1 has A (values) and B (null), and point 2 has C (null) and D (null); the
        // result is A, C, D.
        var measurementsViewGrouped = measurementViews.GroupBy(measurementView => measurementView.MeasurementPointId)
            .Select(grouped => new
            {
                measurements = grouped.Any(measurement => measurement.Values != null)
                    ? grouped.Where(measurement => measurement.Values != null).ToList()
                    : grouped.ToList()
            }).ToList();

        var measurements = new List<MeasurementView>();
        
        // Flattens the groups back into one list, point by point.
        foreach (var view in measurementsViewGrouped)
        {
            measurements.AddRange(view.measurements);
        }

        return measurements;
    }
}
