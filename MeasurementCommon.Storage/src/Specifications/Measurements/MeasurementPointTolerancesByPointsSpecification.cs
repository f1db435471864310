/*
 * Selects tolerance rows that belong to a group of measurement points by testing each tolerance's
 * point identity against an array captured at construction. It filters by owning point, unlike
 * MeasurementPointTolerancesSpecification, which filters by tolerance ids.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    /// <summary>
    /// Specification class for matching MeasurementPointTolerance entities by/with following criteria:
    ///     - MeasurementPointId in MeasurementPointIds collection
    /// </summary>
    public class MeasurementPointTolerancesByPointsSpecification : Specification<MeasurementPointTolerance>
    {
        private readonly int[] _measurementPointIds;

        public MeasurementPointTolerancesByPointsSpecification(int[] measurementPointIds)
        {
            _measurementPointIds = measurementPointIds;
        }

        public override Expression<Func<MeasurementPointTolerance, bool>> ToExpression()
        {
            // With point ids {2, 5}, every tolerance of point 2 or point 5 matches, however many
            // each point has.
            return measurementPointTolerance =>
                _measurementPointIds.Contains(measurementPointTolerance.MeasurementPointId);
        }
    }
}
