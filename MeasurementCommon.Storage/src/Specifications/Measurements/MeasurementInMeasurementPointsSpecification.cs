/*
 * Filters measurements to those whose point identity appears in an array supplied at construction.
 * It is the multi-point counterpart of the single-point equality filter.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    public class MeasurementInMeasurementPointsSpecification : Specification<Measurement>
    {
        private readonly int[] _measurementPoints;

        public MeasurementInMeasurementPointsSpecification(int[] measurementPoints)
        {
            _measurementPoints = measurementPoints;
        }

        public override Expression<Func<Measurement, bool>> ToExpression()
        {
            // Duplicates in the array change nothing: with ids {4, 4, 9}, measurements on points 4
            // and 9 match.
            return measurement => _measurementPoints.Contains(measurement.MeasurementPointId);
        }
    }
}
