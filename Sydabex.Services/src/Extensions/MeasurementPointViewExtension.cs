/*
 * Splits the tolerance views of measurement points by MeasurementPointToleranceId: zero goes to
 * the add list and nonzero to the update list, so the two lists together hold every tolerance
 * exactly once.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.MeasurementForm;

namespace Sydabex.Services.Extensions
{
    public static class MeasurementPointViewExtension
    {
        public static List<MeasurementPointToleranceView> GetMeasurementPointToleranceViewsToAdd(
            this IReadOnlyCollection<MeasurementPointView> views)
        {
            // A null or empty collection yields a new empty list instead of throwing.
            if (views == null || views.Empty())
            {
                return new List<MeasurementPointToleranceView>();
            }

            // Flattens the tolerances of every point; for example, points whose tolerance ids are
            // [0, 5] and [0] give two tolerances here and one from the update method.
            return views.SelectMany(item => item.MeasurementPointToleranceViews.Where(tol =>
                    tol.MeasurementPointToleranceId == 0))
                .ToList();
        }

        public static List<MeasurementPointToleranceView> GetMeasurementPointToleranceViewsToUpdate(
            this IReadOnlyCollection<MeasurementPointView> views)
        {
            if (views == null || views.Empty())
            {
                return new List<MeasurementPointToleranceView>();
            }

            return views.SelectMany(item => item.MeasurementPointToleranceViews.Where(tol =>
                    tol.MeasurementPointToleranceId != 0))
                .ToList();
        }
    }
}
