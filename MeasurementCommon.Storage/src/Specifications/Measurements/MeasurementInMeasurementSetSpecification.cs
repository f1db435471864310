/*
 * Filters measurements to one measurement set by going through each measurement's point to the set
 * identity stored on that point.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    /// <summary>
    /// Specification class for matching Measurement entities of current MeasurementSet
    /// </summary>
    public class MeasurementInMeasurementSetSpecification : Specification<Measurement>
    {
        private readonly int _measurementSetId;

        public MeasurementInMeasurementSetSpecification(int measurementSetId)
        {
            _measurementSetId = measurementSetId;
        }

        public override Expression<Func<Measurement, bool>> ToExpression()
        {
            // The null test comes first so that && short-circuits. A measurement without a point
            // is excluded instead of its null reference being dereferenced when the expression is
            // evaluated in memory.
            return measurement => 
                measurement.MeasurementPoint != null
                && measurement.MeasurementPoint.MeasurementSetId == _measurementSetId;
        }
    }
}
